/*
 * Handles a shootable target whose Action string picks what happens to AffectedObjects: destroy
 * them, set MovePad.active on them, or toggle their active state. With NegateHealth, the single
 * health point makes the first hit run the action and destroy the target. Otherwise every hit runs
 * the action and the target stays.
 */
using UnityEngine;
using System.Collections.Generic;

public class Target : MonoBehaviour
{
    public bool NegateHealth = true;
    public string Action = "Delete";
    private float Health = 1;

    public List<GameObject> AffectedObjects;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void ProcessAction(string Act)
    {
        switch(Act)
        {
            case "Delete":
                Delete();
                break;
            case "Activate":
                Activate();
                break;
            case "Switch":
                this.EnableDisable();
                break;
            // Unrecognized action strings do nothing.
            default:
                break;
        }
    }

    public void InflictDamage(float value)
    {
        if (NegateHealth)
        {
            // Each hit removes exactly one point whatever value is passed, so 1 becomes 0 on the
            // first hit.
            Health--;

            if (Health < 1)
            {
                Health = 0;
                ProcessAction(Action);
                Destroy(this.gameObject);
            }
        }
        else
            ProcessAction(Action);
    }

    void EnableDisable ()
    {
        foreach (GameObject affected in AffectedObjects)
        {
            // With NegateHealth off, repeated hits flip the objects back and forth.
            if (affected.activeSelf)
                affected.SetActive(false);
            else
                affected.SetActive(true);
        }
    }

    void Activate()
    {
        foreach (GameObject affected in AffectedObjects)
        {
            // Each affected object must carry a MovePad; this only ever sets active to true.
            MovePad pad = affected.GetComponent<MovePad>();
            pad.active = true;
        }
    }

    void Delete()
    {
        foreach (GameObject affected in AffectedObjects)
        {
            Destroy(affected);
        }
    }
}
