using UnityEngine;

public class DestructScript : MonoBehaviour
{
    public float Health = 4;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InflictDamage (float value)
    {
        // When damage meets or exceeds health, the object is destroyed; Destroy is deferred to end
        // of frame, so the subtraction below still runs.
        if (Health <= value)
        {
            Health = 0;
            Remove();
        }

        Health -= value;
    }

    public void Remove()
    {
        Destroy(this.gameObject);
    }

}
