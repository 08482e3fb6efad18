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
        // When damage meets or exceeds health, health stays at 0 and the object is destroyed.
        if (Health <= value)
        {
            Health = 0;
            Remove();
            return;
        }

        Health -= value;
    }

    public void Remove()
    {
        Destroy(this.gameObject);
    }

}
