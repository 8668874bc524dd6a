/*
 * Adapts one Steam achievement to Unity's IAchievement and IAchievementDescription interfaces. An
 * instance is either a plain achievement, unlocked by its id, or is bound to one int or float
 * stat, and the constructor chosen decides which; that choice steers ReportProgress and
 * GetProgressStat. For stat-bound achievements, callers set the value with SetIntProgress or
 * SetFloatProgress and then call ReportProgress, which writes the stat with SetStat instead of
 * unlocking directly. Title, descriptions, completion and percentage are local fields that this
 * class neither reads from nor sends to Steam.
 */
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine;
using Steamworks;

namespace Gardaro.Platforms.Steam {
    #region stat
    /// <summary>
    /// Unity serializes the id, name, description and achieved flag; _progress and the stat
    /// references carry no SerializeField, so Unity's serializer leaves them out.
    /// </summary>
    [Serializable]
    public class Achievement : IAchievement, IAchievementDescription {
        [SerializeField] string _achievementId;
        [SerializeField] string _name;

        [SerializeField] string _description;
        [SerializeField] bool _achieved;
        double _progress;
        /// <summary>
        /// At most one of these two is set, by the matching constructor; both null means a plain
        /// achievement unlocked by its id.
        /// </summary>
        IntProgressStat _intProgressStat;
        FloatProgressStat _floatProgressStat;

        protected Callback<UserAchievementIconFetched_t> pCallback;
        public Achievement(string achievementID) {
            _achievementId = achievementID;
        }
        public Achievement(string achievementID, IntProgressStat intProgress) {
            _achievementId = achievementID;
            _intProgressStat = intProgress;

        }

        public Achievement(string achievementID, FloatProgressStat floatProgressStat) {
            _achievementId = achievementID;
            _floatProgressStat = floatProgressStat;
        }

        protected void OnUserAchievementIconFetched(UserAchievementIconFetched_t t) {
            // The buffer holds 64 × 64 pixels at 4 bytes each (RGBA32), which is 16,384 bytes, and
            // the same size is passed to GetImageRGBA as the buffer length.
            Texture2D _achievementIcon = new Texture2D(64, 64, TextureFormat.RGBA32, false);
            byte[] byteBuffer = new byte[64 * 64 * 4];
            SteamUtils.GetImageRGBA(t.m_nIconHandle, byteBuffer, (64 * 64 * 4));
            _achievementIcon.LoadImage(byteBuffer);
        }

        /// <summary>
        /// No stat means SetAchievement is called with the id; otherwise the stat's current
        /// progress is written under its APIName. The callback runs synchronously, before
        /// ReportProgress returns.
        /// </summary>
        public void ReportProgress(Action<bool> callback) {
            if (_floatProgressStat == null && _intProgressStat == null) {
                SteamUserStats.SetAchievement(_achievementId);
                callback.Invoke(true);
            } else if (_floatProgressStat != null) {
                // SetStat only changes the locally cached stat value; SteamworksPlatform.Update
                // later uploads it with StoreStats.
                SteamUserStats.SetStat(_floatProgressStat.APIName, _floatProgressStat.progress);
                callback.Invoke(true);
            } else if (_intProgressStat != null) {
                SteamUserStats.SetStat(_intProgressStat.APIName, _intProgressStat.progress);
                callback.Invoke(true);
            } else {
                callback.Invoke(false);
            }
        }

        /// <summary>
        /// Precondition: the achievement was built with an IntProgressStat, otherwise
        /// _intProgressStat is null and this throws a NullReferenceException; check
        /// HasIntProgressStat first.
        /// </summary>
        public void SetIntProgress(int intProgress) {
            _intProgressStat.progress = intProgress;
        }

        /// <summary>
        /// Same precondition as SetIntProgress, for the float stat; check HasFloatProgressStat
        /// first.
        /// </summary>
        public void SetFloatProgress(float floatProgress) {
            _floatProgressStat.progress = floatProgress;
        }
        public bool HasIntProgressStat() {
            return _intProgressStat != null;
        }
        public bool HasFloatProgressStat() {
            return _floatProgressStat != null;
        }

        /// <summary>
        /// The int stat is checked before the float one, the reverse of ReportProgress's order;
        /// since the constructors set at most one, both orders give the same result. Returns null
        /// for a plain achievement.
        /// </summary>
        public ProgressStat GetProgressStat() {
            if (HasIntProgressStat()) {
                return _intProgressStat;
            } else if (HasFloatProgressStat()) {
                return _floatProgressStat;
            } else {
                return null;
            }
        }

        public string id {
            get {
                return _achievementId;
            }
            set {
                _achievementId = value;
            }
        }
        /// <summary>
        /// Stored only locally; ReportProgress sends the stat's progress, not this value.
        /// </summary>
        public double percentCompleted {
            get {
                return _progress;
            }
            set {
                _progress = value;
            }
        }

        /// <summary>
        /// Local flag only; ReportProgress neither reads nor sets it.
        /// </summary>
        public bool completed {
            get {
                return _achieved;
            }
            set {
                _achieved = value;
            }
        }

        public bool hidden {
            get {
                throw new NotImplementedException();
            }
        }

        public DateTime lastReportedDate {
            get {
                throw new NotImplementedException();
            }
        }

        public string title {
            get {
                return _name;
            }
            set {
                _name = value;
            }
        }

        public Texture2D image {
            get {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Both description properties read and write the same _description field, so setting one
        /// also changes the other.
        /// </summary>
        public string achievedDescription {
            get {
                return _description;
            }
            set {
                _description = value;
            }
        }

        public string unachievedDescription {
            get {
                return _description;
            }
            set {
                _description = value;
            }
        }

        public int points {
            get {
                return 0;
            }
        }
    }


    [Serializable]
    public class ProgressStat {
        /// <summary>
        /// Key under which ReportProgress writes this stat's progress with SetStat.
        /// </summary>
        public string APIName;
        public ProgressStat(string APIName) {
            this.APIName = APIName;
        }
    }

    public class IntProgressStat : ProgressStat {

        public int progress;
        public IntProgressStat(string APIName) : base(APIName) { }
        
    }



    public class FloatProgressStat : ProgressStat {
        public float progress;
        public FloatProgressStat(string APIName) : base(APIName) { }

    }
    #endregion
}
