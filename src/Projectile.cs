/*
 * Flies a projectile from the player's yaw and the camera's pitch at spawn time, under its own
 * gravity, through a CharacterController. Each frame it picks the normal or inverted integration
 * from PlayerControl.inverted. Start scales the base power of 5 by the shooter's charge and
 * schedules destruction after 5 seconds. Any controller contact damages Destruct or Target objects
 * and then destroys the projectile.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class Projectile : MonoBehaviour
{
    private CharacterController cc;

    private float heading;
    private float pitch;
    private float power = 5f;

    private float Gravity = 9.8f;
    private float Mass = 1f;

    private float depreciate;

    private GameObject plr;

    private Vector3 Velocity = Vector3.zero;

    // Start is called before the first frame update
    void Start()
    {
        plr = GameObject.FindGameObjectWithTag("Player");

        PlayerShooter shooter = plr.GetComponent<PlayerShooter>();

        // Heading feeds sin into x and cos into z: a heading of 0 flies toward +z, and 90 degrees
        // flies toward +x.
        heading = Mathf.Deg2Rad * plr.transform.eulerAngles.y;
        pitch = Mathf.Deg2Rad * Camera.main.transform.eulerAngles.x;
        
        cc = this.GetComponent<CharacterController>();

        // Multiplier on upward thrust; it starts at 1, or -1 when inverted, and changes by 0.1
        // each frame.
        depreciate = 1f;

        if (PlayerControl.inverted)
        {
            depreciate = -1f;
        }

        Destroy(this.gameObject, 5f);
        // A full charge of 50 gives power 250, while a quick click at 0.2 gives 1.
        power *= shooter.power;
    }

    // Update is called once per frame
    void Update()
    {
        if (!PlayerControl.inverted)
            DefaultShoot();
        else
            InvertShoot();
    }

    void DefaultShoot()
    {
        // Power accelerates the horizontal velocity every frame rather than setting it once.
        Velocity.x += power * Time.deltaTime * Mathf.Sin(heading);
        Velocity.z += power * Time.deltaTime * Mathf.Cos(heading);

        // Euler x grows as the camera looks down, so the sine is negated: looking up at 330
        // degrees gives sin -0.5 and vertFactor 0.5, which is upward thrust.
        float vertFactor = Mathf.Sin(pitch) * -1;
        Velocity.y += power / Mass * Time.deltaTime * depreciate * vertFactor;

        Velocity.y -= Gravity * Mass * Time.deltaTime;

        ApplyVelocity(Velocity);

        // When aiming up, thrust decays 1, 0.9, and so on until it drops to about -0.2, then stays
        // there. When aiming down it is reset to 0.5 on every frame.
        if (depreciate > -0.2f)
        {
            depreciate -= 0.1f;

            if (vertFactor < 0)
            {
                depreciate = 0.5f;
            }
        }

    }

    void InvertShoot()
    {
        Velocity.x += power * Time.deltaTime * Mathf.Sin(heading);
        Velocity.z += power * Time.deltaTime * Mathf.Cos(heading);

        float vertFactor = Mathf.Sin(pitch) * -1;
        Debug.Log(vertFactor);
        // The thrust and gravity signs are mirrored from DefaultShoot.
        Velocity.y -= power / Mass * Time.deltaTime * depreciate * vertFactor;
        Velocity.y += Gravity * Mass * Time.deltaTime;

        Debug.Log(vertFactor);

        ApplyVelocity(Velocity);

        // Starting from -1, this rises by 0.1 each frame until about 0.2.
        if (depreciate < 0.2f)
        {
            depreciate += 0.1f;
        }
    }

    void ApplyVelocity(Vector3 vel)
    {
        cc.Move(vel * Time.deltaTime);
    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.gameObject.tag == "Destruct")
            hit.gameObject.GetComponent<DestructScript>().InflictDamage(1);

        if (hit.gameObject.tag == "Target")
            hit.gameObject.GetComponent<Target>().InflictDamage(1);

        // Any contact, tagged or not, destroys the projectile.
        Destroy(this.gameObject);
    }
}
