/*
 * Turns mouse movement into smoothed, accumulated look angles each frame. Pitch rotates the main
 * camera locally and yaw rotates this object, and both are applied in one of two ways depending on
 * the static PlayerControl.inverted flag. Start caches the camera and locks the cursor, and Update
 * depends on that cached camera.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
    private float mouseSensitivity = 3f;
    private float smoothing = 2f;

    private Vector2 mouseRotation;
    private Vector2 smoothMove;
    
    private Camera myCam;

    // Start is called before the first frame update
    void Start()
    {
        myCam = Camera.main;
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 mouseMove = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));

        // Scaling by sensitivity times smoothing and then lerping by 1/smoothing gives a raw delta
        // of 1 a target of 6, and smoothMove goes 0, 3, 4.5 toward it, so steady input settles at
        // 6 degrees per frame.
        mouseMove = Vector2.Scale(mouseMove, new Vector2(mouseSensitivity * smoothing, mouseSensitivity * smoothing));
        smoothMove.x = Mathf.Lerp(smoothMove.x, mouseMove.x, 1f / smoothing);
        smoothMove.y = Mathf.Lerp(smoothMove.y, mouseMove.y, 1f / smoothing);

        mouseRotation += smoothMove;
        // Only pitch is clamped, to ±55 degrees, while yaw accumulates without bound.
        mouseRotation.y = Mathf.Clamp(mouseRotation.y, -55f, 55f);

        if (PlayerControl.inverted)
            InvertState();
        else
            DefaultState();
    }

    void DefaultState()
    {
        myCam.transform.localRotation = Quaternion.AngleAxis(-mouseRotation.y, Vector3.right);
        this.transform.localRotation = Quaternion.AngleAxis(mouseRotation.x, Vector3.up);
    }

    void InvertState()
    {
        myCam.transform.localRotation = Quaternion.AngleAxis(-mouseRotation.y, Vector3.right);
        // Yaw about Vector3.down reverses the turn direction, and the right-hand 180° roll about
        // forward, applied first, turns the body upside down.
        this.transform.localRotation = Quaternion.AngleAxis(mouseRotation.x, Vector3.down) * Quaternion.AngleAxis(180, Vector3.forward);
    }
}
