// Stand-in for PlayMaker's action base class (HutongGames.PlayMaker.FsmStateAction).
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>
    /// One step of a state: entered with the state, updated each frame until it calls
    /// <see cref="Finish"/>; the state sends FINISHED once all its actions have finished.
    /// </summary>
    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; set; }
        public FsmState State { get; set; }
        public bool Enabled = true;
        public bool Finished { get; set; }
        public bool Active { get; set; }
        public bool Entered { get; set; }

        public GameObject Owner => Fsm?.GameObject;

        public virtual void Reset() { }
        public virtual void OnPreprocess() { }
        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }
        public virtual void OnExit() { }
        /// <summary>The setup problem to show for the action, or empty when there is none.</summary>
        public virtual string ErrorCheck() => "";
        /// <summary>The name the action is shown under.</summary>
        public virtual string AutoName() => GetType().Name;

        public void Finish()
        {
            Finished = true;
            Active = false;
        }

        public void Log(string text) => Debug.Log(Prefix + text);
        public void LogError(string text) => Debug.LogError(Prefix + text);

        string Prefix => (Fsm != null ? Fsm.GameObjectName + " : " + Fsm.ActiveStateName + " : " : "") + GetType().Name + " : ";
    }
}
