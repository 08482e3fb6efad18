/*
 * Shuttles this object between its start position and a point `distance` units along the chosen
 * axis, switching target whenever it is within 0.3 units of it. `active` pauses the motion.
 */
using UnityEngine;

public class MovePad : MonoBehaviour
{
    private Vector3 p1;
    private Vector3 p2;

    private Vector3 targetPoint;

    public bool active = true;

    public char axis;
    public int distance;

    // Start is called before the first frame update
    void Start()
    {
        p1 = transform.position;

        switch (char.ToLower(axis))
        {
            case 'x':
                p2 = new Vector3(p1.x + distance, p1.y, p1.z);
                break;
            case 'y':
                p2 = new Vector3(p1.x, p1.y + distance, p1.z);
                break;
            case 'z':
                p2 = new Vector3(p1.x, p1.y, p1.z + distance);
                break;
            // Any other axis character leaves p2 at Vector3.zero, so the pad travels between its
            // start and the world origin.
            default:
                break;
        }

        targetPoint = p2;
    }

    // Update is called once per frame
    void Update()
    {
        if (!active) { return; }

        float d = Vector3.Distance(this.transform.position, targetPoint);

        if (d < 0.3f)
        {
            if (targetPoint == p2)
                targetPoint = p1;
            else
                targetPoint = p2;
        }

        // Moves 0.2 units per frame with no deltaTime scaling, so the speed follows the frame
        // rate.
        this.transform.position = Vector3.MoveTowards(this.transform.position, targetPoint, 0.2f);
    }
}
