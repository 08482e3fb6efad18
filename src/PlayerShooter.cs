/*
 * Charges shot power while the left mouse button is held and spawns a projectile at the barrel on
 * release. Projectile reads `power` from this component in its own Start. The static angles
 * republish this object's yaw and the camera's pitch every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerShooter : MonoBehaviour
{
    public float power = 0.2f;
    private float maxCharge = 50f;
    private float start;

    public static float rotationAngle;
    public static float vertAngle;

    private bool charging;

    public GameObject projectile;
    public GameObject plr;
    public GameObject barrel;
    private Camera cam;

    void Start()
    {
        cam = Camera.main;    
    }

    // Update is called once per frame
    void Update()
    {
        rotationAngle = this.transform.rotation.eulerAngles.y;
        vertAngle = cam.transform.rotation.eulerAngles.x;

        if (Input.GetMouseButtonDown(0))
        {
            // Every press restarts the charge at 0.2.
            power = 0.2f;
            start = Time.time;
            charging = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            charging = false;
            start = 0;

            Instantiate(projectile, barrel.transform.position, Quaternion.identity);
        }

        if (charging)
        {
            if (power < maxCharge)
            {
                // Charging adds maxCharge per second, so a full charge takes about one second.
                float amt = maxCharge * Time.deltaTime;

                // Caps at the maximum; for example, power 49.5 plus a step of 0.8 lands on exactly
                // 50.
                if (amt > maxCharge - power)
                    power = maxCharge;
                else
                    power += amt;
            }
        }



    }

    private void Shoot()
    {

    }
}
