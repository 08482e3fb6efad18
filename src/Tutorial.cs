/*
 * Shows tutorial hints. On entering a trigger on layer 12, it parses that object's name as an
 * index, displays the matching text, and deactivates the TutorialTriggers entry at the same index
 * so that hint shows once. Entering trigger 2 also destroys the barrier.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Tutorial : MonoBehaviour
{
    public Text Display;
    public List<GameObject> TutorialTriggers;
    public GameObject barrier;

    string[] textValues;
    int index;

    // Start is called before the first frame update
    void Start()
    {
        // Nine messages, so a valid index runs from 0 to 8.
        textValues = new string[9];
        textValues[0] = "Gray objects like this may be shot to destroy them. It will take 4 hits to destroy it.";
        textValues[1] = "Bright green pads like this are jump pads. Simply walk into it and it will knock you up.";
        textValues[2] = "Purple cubes will knock you away. These ones block your path. You can remove them by shooting " +
            "a nearby deep red target. I wonder where that is...";
        textValues[3] = "Bright red pads will move back and forth between two points. Your momentum will match theirs.";
        textValues[4] = "Movement pads can also be activated by shooting targets, and can also " +
            "move vertically.";
        textValues[5] = "This blue cube is water. It will slow your movement down, but it also reduces the effect of " +
            "gravity on you.";
        textValues[6] = "Targets also can be used to activate and deactivate certain objects. Shoot the nearby one " +
            "to activate a gravity inverter and remove this wall.";
        textValues[7] = "This yellow pad will invert your axis of gravity, allowing you to walk on the cieling. " +
            "Also be careful of the orange stuff, it kills you.";
        textValues[8] = "Hit the teal platform to finish the level!";
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 12)
        {
            // An object named "3" shows textValues[3]; a name that is not an integer makes
            // int.Parse throw.
            index = int.Parse(other.gameObject.name);

            Display.text = textValues[index];

            // The list entry at this index is switched off, so the list order must match the
            // trigger names.
            TutorialTriggers[index].SetActive(false);

            if (index == 2)
            {
                Destroy(barrier);
            }
        }
    }
}
