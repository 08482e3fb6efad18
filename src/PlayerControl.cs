/*
 * Moves the player through a CharacterController with hand-made gravity, jumping and air control,
 * and reverses gravity while the static `inverted` flag is set. Grounding comes from layer-8
 * contacts in OnControllerColliderHit and from raycasts in CheckSurfaceCollision. That method also
 * records a tagged moving pad as `parent`, so the player rides along with it. Trigger tags change
 * movement (water), add impulses (jump pad, knockback), toggle inversion or respawn. The static
 * flags are read by the camera and projectile code.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(CharacterController))]
public class PlayerControl : MonoBehaviour
{
    private CharacterController cc;

    /// <summary>
    /// Units per Move call per frame, not per second; water sets it to 0.05 and leaving water
    /// restores 0.2.
    /// </summary>
    private float moveSpeed = 0.2f;

    private float invertMult = 1.0f;

    private float jumpPower = 20.0f;

    [SerializeField]
    private bool canJump;
    [SerializeField]
    private bool grounded;

    [SerializeField]
    private bool onMP;

    public GameObject PlayerSpawn;

    /// <summary>
    /// Static so the camera and projectiles can read gravity direction without a reference; the
    /// goal clears it before loading the next scene.
    /// </summary>
    public static bool inverted;

    private float Gravity = 9.8f;
    private float mass = 4.5f;

    private Vector3 velocity;
    private Vector3 VerticalControl = Vector3.zero;

    /// <summary>
    /// Static gravity scale, 0.3 in water; leaving water and reaching the goal reset it to 1.
    /// </summary>
    public static float verticalMult = 1.0f;

    private Transform parent;

    private string moveAxis = "Vertical";
    private string straffeAxis = "Horizontal";

    // Start is called before the first frame update
    void Start()
    {
        cc = GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (onMP)
        {
            grounded = true;
            // Parenting to the pad found by the last raycast makes the pad's own motion carry the
            // player.
            transform.parent = parent;

            // For a tagged hit the distance argument is not compared, so any MovePad anywhere
            // straight below keeps this true.
            onMP = CheckSurfaceCollision(Vector3.down, 1f, "MovePad");
        }
        else
        {
            parent = null;
            this.transform.parent = null;
        }

        // Leaving the height band from -20 to 200 sends the player back to PlayerSpawn.
        if (this.transform.position.y <= -20f || this.transform.position.y >= 200f)
        {
            Respawn();
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
      
        float straffe = Input.GetAxis(straffeAxis);
        float move = 0f;

        if (Input.GetButtonDown("Jump"))
        {
            // Returning here skips the rest of this frame, including gravity and horizontal
            // movement.
            if (!canJump) { return; }

            this.transform.parent = null;
            onMP = false;
            
            grounded = false;
            velocity.y = jumpPower;

            if (inverted)
                velocity.y = -jumpPower;

            canJump = false;
        }

        if (grounded)
        {   
            canJump = true;
            this.velocity = Vector3.zero;
            move = Input.GetAxis(moveAxis);

            // Both outcomes leave grounded false: a hit clears it here, and a miss clears it
            // inside CheckSurfaceCollision. It becomes true again only through the collision
            // callback during the Move calls below.
            if (CheckSurfaceCollision(Vector3.down, 1f, "any"))
            {
                grounded = false;
                canJump = false;
            }
        }
        else
        {
            move = Input.GetAxis(moveAxis);
            // Airborne input is cut to 66 percent of ground control.
            move *= 0.66f;
        }

        // On a move pad no gravity is added, because the parent transform carries the player.
        if (!onMP)
        {
            if (!inverted)
            {
                if (!grounded)
                    velocity.y -= Gravity * Time.deltaTime * mass * verticalMult;
            }
            else if (inverted)
            {
                if (!grounded)
                    velocity.y += Gravity * Time.deltaTime * mass * verticalMult;
            }
        }

        // The vertical velocity is scaled by deltaTime, but Control's two Move calls are not.
        ApplyVelocity(velocity);

        Control(move, straffe);
    }

    void ApplyVelocity(Vector3 vel)
    {
        cc.Move(vel * Time.deltaTime);
    }

    void Control(float move, float straffe)
    {
        Move(move);
        Straffe(straffe);
    }

    private void Move(float mv)
    {
        cc.Move(transform.forward * mv * moveSpeed);
    }

    void Straffe(float mv)
    {
        cc.Move(transform.right * mv * moveSpeed);
    }


    void InvertVertically()
    {
    }

    bool CheckSurfaceCollision(Vector3 dir, float distance, string expectedTag)
    {
        RaycastHit hit;

        // The ray has no length limit; `distance` only limits the "any" branch.
        if (Physics.Raycast(transform.position, dir, out hit))
        {
            if (hit.transform.tag == expectedTag)
            {
                parent = hit.transform;
                return true;
            }
            else if (expectedTag == "any" && hit.transform.gameObject.layer == 8 && hit.distance < distance)
            {
                return true;
            }
        }

        // Every miss also clears grounded as a side effect.
        grounded = false;
        return false;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Water")
        {
            verticalMult = 0.3f;
            jumpPower = 10f;
            moveSpeed = 0.05f;
        }

        if (other.gameObject.tag == "JumpPad")
        {
            grounded = false;
            this.velocity.y = 30;
            
        }

        if (other.gameObject.tag == "Bad")
        {
            Respawn();
        }

        if (other.gameObject.tag == "Knockback")
        {
            Vector3 hitDir = other.transform.position - transform.position;
            // Direction stays in world space, as velocity is, and is reversed to point away from the block.
            hitDir = hitDir * -1;

            // Y is forced to be non-negative, so a knockback block above the player still pushes
            // away sideways and up, never down.
            if (hitDir.y < 0)
                hitDir.y = hitDir.y * -1;

            hitDir = hitDir.normalized;
            this.velocity += hitDir * 25;
            grounded = false;
        }

        if (other.gameObject.tag == "Invert")
        {
            if (!inverted)
            {
                // The 1-unit shift moves the player up when inverting and down when reverting.
                this.transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
                invertMult = -1f;
                inverted = true;
            }
            else
            {
                this.transform.position = new Vector3(transform.position.x, transform.position.y - 1, transform.position.z);
                invertMult = 1f;
                inverted = false;
            }

            grounded = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Water")
        {
            verticalMult = 1f;
            jumpPower = 20f;
            moveSpeed = 0.2f;
        }

        if (other.gameObject.tag == "Knockback")
        {
        }
    }

    private void OnTriggerStay(Collider other)
    {

    }

    private void Respawn()
    {
        this.transform.position = PlayerSpawn.transform.position;
        inverted = false;
        // Only vertical velocity is cleared; any horizontal knockback velocity carries over after
        // respawn.
        this.velocity.y = 0;
    }

    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // A larger distance is passed here, but it only matters for the "any" check.
        if (hit.gameObject.tag == "MovePad")
            onMP = this.CheckSurfaceCollision(Vector3.down, 10f, "MovePad");
        else if (hit.gameObject.layer == 8)
            grounded = true;

        if (hit.gameObject.tag == "Goal")
        {
            // Touching the goal loads build index 0, with gravity set back to normal.
            inverted = false;
            verticalMult = 1f;
            SceneManager.LoadScene(0);
        }

    }



}
