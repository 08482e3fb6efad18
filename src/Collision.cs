using UnityEngine;

public class Collision : MonoBehaviour
{
    private CharacterController player;
    private float distance;

    // Start is called before the first frame update
    void Start()
    {
        player = this.gameObject.GetComponent<CharacterController>();
        // Probe reach is the controller radius plus 0.1 units.
        distance = player.radius + 0.1f;
    }

    // Update is called once per frame
    void Update()
    {
        // These capsule end points are computed each frame but nothing reads them.
        Vector3 p1 = transform.position + Vector3.up * 0.25f;
        Vector3 p2 = p1 + Vector3.up * player.height;
    }
}
