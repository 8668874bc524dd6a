using UnityEngine;

/// <summary>
/// Rotates Skybox from Render Settings
/// </summary>
public class RotateSkybox : MonoBehaviour
{
    public float rotationSpeed = 1f;

    void Update()
    {
        // Rotation grows with time since startup, so at speed 1 the skybox is at 60 degrees after
        // one minute.
        RenderSettings.skybox.SetFloat("_Rotation", Time.time * rotationSpeed);
    }
}
