using Gardaro;
using UnityEngine;
public class GBGameServices : SingletonMonoBehaviour<GBGameServices>
{
    public GameObject Epic;
    public GameObject Steam;
    public GameObject PS;
    public GameObject Switch;
    public GameObject Xbox;
    public GameObject Apple;

    public IAchievements achievements { get; protected set; }

    IAuthenticate auth;

    /// <summary>
    /// Both handlers come from child objects, so whichever platform child object is active under
    /// this one supplies authentication and achievements.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // Created on first use (Instance), it holds no platform children: a desktop build gets its Steam piece on a
        // child object, as the other platform pieces sit.
        if (Steam == null && (ApplicationExtensions.devicePlatform == DevicePlatform.Windows || ApplicationExtensions.devicePlatform == DevicePlatform.macOS))
        {
            Steam = new GameObject(nameof(Steam));
            Steam.transform.SetParent(transform, false);
            Steam.AddComponent<Gardaro.Platforms.Steam.SteamworksPlatform>();
        }
        auth = GetComponentInChildren<IAuthenticate>();
        achievements = GetComponentInChildren<IAchievements>();
    }

    /// <summary>
    /// Does nothing when no child implements IAchievements; the callback is then never invoked.
    /// </summary>
    public void UnlockAchievement(string achievementID, System.Action<string> callback)
    {
        achievements?.UnlockAchievement(achievementID, callback);
    }

    public void UpdateStat(string statName, int amount, System.Action<string> callback)
    {
        achievements?.UpdateStat(statName, amount, callback);
    }

    /// <summary>
    /// Unlike the achievement calls, this has no null guard and needs an IAuthenticate child to be
    /// present.
    /// </summary>
    public void Login(System.Action<string> callback)
    {
        auth.Login(callback);
    }
}
