using UnityEngine;

/// <summary>
///  - Disables gameobject if demo mode flag is on
/// </summary>
public class DisableInDemo : MonoBehaviour
{
    public void ToggleGameObject()
    {
        // The object stays active only when demo mode is off.
        gameObject.SetActive(!GameConfig.Instance.build.demoMode);
    }
}
