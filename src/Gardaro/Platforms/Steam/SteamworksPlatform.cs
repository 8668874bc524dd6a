/*
 * Owns the Steam API for the game as a single MonoBehaviour: it initializes Steam once per play
 * session, pumps Steam callbacks every frame, uploads stats at a fixed interval and exposes
 * achievement unlocks and stat updates. The Instance getter creates the GameObject on demand, and
 * Awake registers the first component, destroys duplicates, may hand the launch over to Steam and
 * then calls SteamAPI.Init. If Init fails, m_bInitialized stays false and every later Steam call
 * in this class is skipped. Destroying the registered component shuts the API down.
 */
using System;
using System.Text;
using UnityEngine;
using Steamworks;

namespace Gardaro.Platforms.Steam {
    [DisallowMultipleComponent]
    public class SteamworksPlatform : MonoBehaviour, IAchievements {
        // Steam app id of the game
        const uint SteamAppId = 0u;

        /// <summary>
        /// s_instance is the registered component; s_EverInitialized records that SteamAPI.Init
        /// succeeded in this session, so Init is never attempted a second time.
        /// </summary>
        static SteamworksPlatform s_instance;
        static bool s_EverInitialized;

        bool m_bInitialized;
        /// <summary>
        /// Held in a field so the delegate passed to native code stays referenced while the
        /// component lives.
        /// </summary>
        SteamAPIWarningMessageHook_t m_SteamAPIWarningMessageHook;
        /// <summary>
        /// Time of the last successful StoreStats in realtimeSinceStartup seconds; with the
        /// 10-second interval, Update uploads stats at most once every 10 seconds.
        /// </summary>
        float lastStoreStatTime;
        float storeStatIntervalSeconds = 10f;

        /// <summary>
        /// AddComponent runs Awake at once, and Awake registers the new component in s_instance, so
        /// the returned object is the registered one.
        /// </summary>
        static SteamworksPlatform Instance {
            get {
                if (s_instance == null) {
                    return new GameObject("SteamworksPlatform").AddComponent<SteamworksPlatform>();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Reading this creates the SteamworksPlatform object, and so starts Steam initialization,
        /// if none exists yet.
        /// </summary>
        public static bool Initialized {
            get {
                return Instance.m_bInitialized;
            }
        }

        /// <summary>
        /// Reset on load, as QuitUtility does, so that a new play session in the same process (domain reload off) may
        /// initialize the API again.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        static void ResetStatics() {
            s_instance = null;
            s_EverInitialized = false;
        }

        /// <summary>
        /// Routes Steam client warning text into the Unity log; the severity value is ignored.
        /// </summary>
        static void SteamAPIDebugTextHook(int nSeverity, StringBuilder pchDebugText) {
            Debug.LogWarning(pchDebugText);
        }

        /// <summary>
        /// True once more than storeStatIntervalSeconds have passed since lastStoreStatTime; e.g.
        /// after a store at 20.0 s it turns true past 30.0 s.
        /// </summary>
        bool m_bStoreStats {
            get {
                return Time.realtimeSinceStartup > lastStoreStatTime + storeStatIntervalSeconds;
            }
        }

        void Awake() {
            // A second component destroys its GameObject, so only the registered instance owns the
            // Steam API.
            if (s_instance != null) {
                Destroy(gameObject);
                return;
            }
            s_instance = this;

            // Throws rather than initializing again; ResetStatics clears this flag at the start of
            // each play session.
            if (s_EverInitialized) {
                throw new Exception("Tried to Initialize the SteamAPI twice in one session!");
            }

            // Both version checks only log an error; initialization continues when they fail.
            if (!Packsize.Test()) {
                Debug.LogError("[Steamworks.NET] Packsize Test returned false, the wrong version of Steamworks.NET is being run in this platform.", this);
            }

            if (!DllCheck.Test()) {
                Debug.LogError("[Steamworks.NET] DllCheck Test returned false, One or more of the Steamworks binaries seems to be the wrong version.", this);
            }

            try {
                // A true result means Steam relaunches the game through its client, so this
                // process quits instead of initializing.
                if (SteamAPI.RestartAppIfNecessary(new AppId_t(SteamAppId))) {
                    Application.Quit();
                    return;
                }
            } catch (DllNotFoundException e) {
                Debug.LogError("[Steamworks.NET] Could not load [lib]steam_api.dll/so/dylib. It's likely not in the correct location. Refer to the README for more details.\n" + e, this);
                Application.Quit();
                return;
            }

            // On failure s_EverInitialized also stays false, and OnEnable, Update, OnDestroy,
            // UnlockAchievement and UpdateStat skip their Steam calls.
            m_bInitialized = SteamAPI.Init();
            if (!m_bInitialized) {
                Debug.LogWarning("[Steamworks.NET] SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.\nYou can continue playing, but Steam functionality will be disabled.", this);
                return;
            }

            s_EverInitialized = true;
        }

        /// <summary>
        /// Re-registers the component when s_instance is empty and installs the warning hook only
        /// once, even if the component is disabled and enabled again.
        /// </summary>
        void OnEnable() {
            Debug.Log("SteamworksPlatform - OnEnable");
            if (s_instance == null) {
                s_instance = this;
            }

            if (!m_bInitialized) {
                return;
            }

            if (m_SteamAPIWarningMessageHook == null) {
                m_SteamAPIWarningMessageHook = new SteamAPIWarningMessageHook_t(SteamAPIDebugTextHook);
                SteamClient.SetWarningMessageHook(m_SteamAPIWarningMessageHook);
            }
        }

        /// <summary>
        /// Only the registered instance shuts Steam down; duplicates destroyed in Awake return at
        /// the first check.
        /// </summary>
        void OnDestroy() {
            if (s_instance != this) {
                return;
            }

            s_instance = null;

            if (!m_bInitialized) {
                return;
            }

            Debug.Log("Shutting down Steam API");
            SteamAPI.Shutdown();
        }

        void Update() {
            if (!m_bInitialized) {
                return;
            }

            // Steam callback results are delivered only while RunCallbacks is being called, so it
            // runs every frame.
            SteamAPI.RunCallbacks();

            // lastStoreStatTime advances only when StoreStats returns true, so a failed upload is
            // tried again next frame instead of after the full interval.
            if (m_bStoreStats && SteamUserStats.StoreStats()) {
                lastStoreStatTime = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// The true argument resets achievements as well as stats; RequestCurrentStats then reloads
        /// the reset values into the local cache.
        /// </summary>
        public static void DebugReset() {
            Debug.Log("SteamworksPlatform - reset stats and achievements");
            if (SteamUserStats.ResetAllStats(true)) {
                SteamUserStats.RequestCurrentStats();
            }
        }

        public void UnlockAchievement(string achievementID, Action<string> callback) {
            if (!m_bInitialized) {
                return;
            }

            // StoreStats runs both before and after SetAchievement, so pending stat changes and
            // the new unlock are submitted at once rather than waiting for the timed upload in
            // Update.
            SteamUserStats.StoreStats();
            if (SteamUserStats.SetAchievement(achievementID)) {
                Debug.Log("Achievement setting successful for achievement ID " + achievementID);
            } else {
                Debug.Log("Achievement setting failed for achievement ID " + achievementID);
            }
            SteamUserStats.StoreStats();

            // The callback receives the id whether or not the unlock succeeded, but is not called
            // at all when Steam is not initialized.
            if (callback != null) {
                callback.Invoke(achievementID);
            }
        }

        public void UpdateStat(string statName, int amount, Action<string> callback) {
            if (!m_bInitialized) {
                return;
            }

            // Only sets the local stat value; it reaches Steam with the next timed StoreStats in
            // Update or with an UnlockAchievement call.
            SteamUserStats.SetStat(statName, amount);

            if (callback != null) {
                callback.Invoke(statName);
            }
        }
    }
}
