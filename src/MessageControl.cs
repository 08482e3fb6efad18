using UnityEngine;

public class MessageControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // Layer 12 is the layer the tutorial uses for its hint triggers.
        if (other.transform.gameObject.layer == 12)
        {
        }
    }
}
