using Cinemachine;

using Rewired;

using UnityEngine;

/// <summary>
/// Rotates the virtual camera while the right mouse button is held, or from controller axes when
/// gyro is enabled, and eases back to the starting rotation on release.
/// </summary>
public class CameraRotationController : MonoBehaviour
{
    public CinemachineVirtualCamera mainVirtualCamera;

    [MinMaxRange(-90, 90)]
    public RangedFloat xRotationRange = new RangedFloat(-10f, 10f);
    public float xRotationSpeed = 360f;

    [MinMaxRange(-90, 90)]
    public RangedFloat yRotationRange = new RangedFloat(-10f, 10f);
    public float yRotationSpeed = 360f;

    public float recenterTime = 5f;
    public float smoothDampingTime = 0.25f;  // Damping time for smooth recentering

    [Header("[ Gyro ]")]
    public bool useGyro = false;

    [Header("[ Debug ]")]
    private Quaternion startingRotation;
    private Vector3 currentRotation;  // Track current rotation
    private Vector3 targetRotation;   // Track target rotation for gyro
    private Vector3 velocity;  // Velocity reference for SmoothDamp
    private float timeElapsed;
    private bool isRecentering;  // Track if we are recentering

    private void Start()
    {
        startingRotation = mainVirtualCamera.transform.rotation;
    }

    private void Update()
    {
        // Right click to rotate camera on pitch and yaw axes
        if (Input.GetMouseButtonDown(1))
        {
            isRecentering = false;
            // Restarts from the starting angles, so each drag begins centred rather than where the
            // last drag ended.
            currentRotation = startingRotation.eulerAngles;  // Sync current rotation with the starting position
        }

        // Stop rotating and begin recentering when right-click is released
        if (Input.GetMouseButtonUp(1))
        {
            timeElapsed = 0;
            isRecentering = true;
        }

        // Rotate while right-click is held down
        if (Input.GetMouseButton(1))
        {
            float deltaTime = Time.deltaTime;

            // Calculate the new rotation based on mouse movement
            float deltaRotationX = Input.GetAxis("Mouse Y") * xRotationSpeed * deltaTime;
            float deltaRotationY = Input.GetAxis("Mouse X") * yRotationSpeed * deltaTime;

            // Apply the rotation with clamping
            currentRotation.x = Mathf.Clamp(currentRotation.x + deltaRotationX, xRotationRange.minValue, xRotationRange.maxValue);
            currentRotation.y = Mathf.Clamp(currentRotation.y + deltaRotationY, yRotationRange.minValue, yRotationRange.maxValue);

            // Directly apply the rotation from mouse control
            mainVirtualCamera.transform.rotation = Quaternion.Euler(currentRotation);
        }

        // Smoothly recenter when not actively rotating
        if (isRecentering)
        {
            // Progress runs from 0 to 1 over recenterTime; since Slerp starts from the current
            // rotation each frame, the camera closes most of the gap well before that time ends.
            float recenterProgress = timeElapsed / recenterTime;
            mainVirtualCamera.transform.rotation = Quaternion.Slerp(mainVirtualCamera.transform.rotation, startingRotation, recenterProgress);
            timeElapsed += Time.deltaTime;

            // Stop recentering once progress is complete
            isRecentering = recenterProgress < 1f;
        }

        // Handle Gyro input if enabled
        if (useGyro && SystemInfo.supportsGyroscope)
        {
            float deltaTime = Time.deltaTime;

            // Get rotation input from controller
            float rotationX = ReInput.players.GetPlayer(0).GetAxis(60) * xRotationSpeed * deltaTime;
            float rotationY = ReInput.players.GetPlayer(0).GetAxis(61) * yRotationSpeed * deltaTime;

            // Target rotation based on gyro input, with clamping
            targetRotation.x = Mathf.Clamp(targetRotation.x + rotationX, xRotationRange.minValue, xRotationRange.maxValue);
            targetRotation.y = Mathf.Clamp(targetRotation.y + rotationY, yRotationRange.minValue, yRotationRange.maxValue);

            // Smoothly interpolate towards the target rotation using SmoothDamp
            currentRotation = Vector3.SmoothDamp(currentRotation, targetRotation, ref velocity, smoothDampingTime);

            // Apply the smooth interpolation to the camera's rotation
            mainVirtualCamera.transform.rotation = Quaternion.Euler(currentRotation);
        }
    }
}
