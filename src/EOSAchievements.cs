using UnityEngine;
using System.Text;

#if UNITY_SWITCH
using Epic.OnlineServices;
using Epic.OnlineServices.Achievements;
using PlayEveryWare.EpicOnlineServices;

public class EOSAchievements : MonoBehaviour, IAchievements
{
    public void UnlockAchievement(string achievementID, System.Action<string> callback)
    {
        if (!EOSManager.Instance.IsInitialized())
        {
            Debug.LogError("EOS SDK is not initialized yet.");
            return;
        }

        EOSManager.Instance.AddNotifyAchievementsUnlockedCallback(OnAchievementsUnlocked);
    }

    public void UpdateStat(string statName, int amount, System.Action<string> callback)
    {
        Debug.LogError(message: $"ERROR!!! EPIC_ACHIEVEMENT {statName} {amount} should be auto-updated.");
    }

    private void OnAchievementsUnlocked(OnAchievementsUnlockedCallbackInfo data)
    {
        if (data.AchievementsCount == 0)
        {
            Debug.Log("NO ACHIEVEMENT UNLOCKED..");
            return;
        }

        StringBuilder builder = new StringBuilder();
        builder.AppendLine("UNLOCKED ACHIEVEMENTS");
        for (int i = 0; i < data.AchievementsCount; i++)
        {
            builder.AppendLine(string.Format("\t {0} : UnlockTime : {1}", data.Achievements[i].UnlockedDisplayName, data.Achievements[i].UnlockTime));
        }
        UnityEngine.Debug.Log(builder + $" called ComponentSystem {StackTraceUtility.ExtractStackTrace()}");
    }
}
#else
public class EOSAchievements : MonoBehaviour, IAchievements
{
    public void UnlockAchievement(string achievementID, System.Action<string> callback) { }
    public void UpdateStat( string statName, int amount, System.Action<string> callback) { }
}
#endif
