using Gardaro;
using UnityEngine;
public class SteamInitializer : MonoBehaviour
{
    public GameObject steam;

    /// <summary>
    /// Turns the assigned object on at startup; with no object assigned nothing happens.
    /// </summary>
    void Awake()
    {
        if (steam != null)
        {
            steam.SetActive(true);
        }
    }
}
