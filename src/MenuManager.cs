/*
 * Handles the main menu. Start unlocks the cursor. ClickPlay swaps the title and play button for
 * the tutorial button and level text. LoadTutorial opens the scene named "Tutorial".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public Button playButton;
    public Button tutorialButton;
    public Text Title;
    public Text Levels;
    void Start()
    {
        Cursor.lockState = CursorLockMode.None;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ClickPlay()
    {
        Title.enabled = false;
        playButton.gameObject.SetActive(false);
        tutorialButton.gameObject.SetActive(true);
        Levels.enabled = true;
    }

    public void LoadTutorial()
    {
        SceneManager.LoadScene("Tutorial");
    }
}
