// Stand-in for PlayMaker's state machine (HutongGames.PlayMaker.Fsm, FsmState, FsmTransition, FsmEvent).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    /// <summary>A named event; the same name always gives the same event.</summary>
    public class FsmEvent
    {
        static readonly Dictionary<string, FsmEvent> events = new Dictionary<string, FsmEvent>();

        public string Name { get; private set; }

        public static FsmEvent Finished => GetFsmEvent("FINISHED");

        public static FsmEvent GetFsmEvent(string name)
        {
            if (!events.TryGetValue(name, out var e))
            {
                events[name] = e = new FsmEvent { Name = name };
            }
            return e;
        }
    }

    /// <summary>Leaves a state for <see cref="ToState"/> when <see cref="FsmEvent"/> is sent.</summary>
    public class FsmTransition
    {
        public FsmEvent FsmEvent;
        public string ToState;
        public FsmState ToFsmState;
    }

    public class FsmState
    {
        public string Name;
        public Fsm Fsm;
        public FsmStateAction[] Actions = new FsmStateAction[0];
        public FsmTransition[] Transitions = new FsmTransition[0];
        /// <summary>Index in <see cref="Actions"/> of the action being entered or updated.</summary>
        public int ActiveActionIndex;
        /// <summary>The enabled actions of the state while it is active.</summary>
        public List<FsmStateAction> ActiveActions = new List<FsmStateAction>();
        int entries;

        public FsmState(Fsm fsm) { Fsm = fsm; }

        public bool Finished
        {
            get
            {
                foreach (var action in ActiveActions)
                {
                    if (!action.Finished) return false;
                }
                return true;
            }
        }

        internal void Enter()
        {
            ActiveActions.Clear();
            foreach (var action in Actions)
            {
                action.Fsm = Fsm;
                action.State = this;
                action.Finished = false;
                action.Entered = false;
                if (action.Enabled) ActiveActions.Add(action);
            }
            entries++;
            RunActions(true);
        }

        internal void Update() => RunActions(false);

        /// <summary>Enters or updates each unfinished action in order; stops when an action leaves the state.</summary>
        void RunActions(bool entering)
        {
            int entry = entries;
            for (int i = 0; i < Actions.Length; i++)
            {
                var action = Actions[i];
                if (!ActiveActions.Contains(action) || action.Finished) continue;
                ActiveActionIndex = i;
                action.Active = true;
                if (entering)
                {
                    action.Entered = true;
                    action.OnEnter();
                }
                else
                {
                    action.OnUpdate();
                }
                if (Fsm.ActiveState != this || entries != entry) return;
            }
            if (Finished) Fsm.Event(FsmEvent.Finished);
        }

        internal void Exit()
        {
            foreach (var action in ActiveActions)
            {
                if (action.Entered) action.OnExit();
                action.Active = false;
            }
        }
    }

    public class Fsm
    {
        public PlayMakerFSM Owner;
        public GameObject GameObject;
        public FsmState[] States = new FsmState[0];
        public string StartState;
        /// <summary>When set, the owner's Update leaves the ticking to whoever calls <see cref="Update"/>.</summary>
        public bool ManualUpdate;
        /// <summary>When set, enabling the owner again starts over from the start state; otherwise the machine resumes.</summary>
        public bool RestartOnEnable;
        public bool setDirty;

        public FsmState ActiveState { get; private set; }
        public FsmState PreviousActiveState { get; private set; }
        public bool Started { get; private set; }
        public string ActiveStateName => ActiveState?.Name ?? "";
        public string GameObjectName => GameObject != null ? GameObject.name : "";
        public bool Active => Started && ActiveState != null;

        /// <summary>Raised with the new state each time the machine enters a state.</summary>
        public event Action<FsmState> StateChanged;

        public FsmState GetState(string stateName)
        {
            Bind();
            return FindState(stateName);
        }

        /// <summary>Points the states at this machine and each transition at its target state.</summary>
        void Bind()
        {
            foreach (var state in States)
            {
                state.Fsm = this;
                foreach (var transition in state.Transitions)
                {
                    if (transition.ToFsmState == null) transition.ToFsmState = FindState(transition.ToState);
                }
            }
        }

        FsmState FindState(string stateName) => Array.Find(States, s => s.Name == stateName);

        /// <summary>Enters the start state (leaving the active one first).</summary>
        public void Start()
        {
            Started = true;
            SwitchState(GetState(StartState) ?? (States.Length > 0 ? States[0] : null));
        }

        public void Update()
        {
            if (Started) ActiveState?.Update();
        }

        /// <summary>Leaves the active state and waits to be started again from the start state.</summary>
        public void Reinitialize()
        {
            ActiveState?.Exit();
            ActiveState = null;
            Started = false;
            if (Owner != null && Owner.isActiveAndEnabled) Start();
        }

        /// <summary>Follows the active state's transition for the event, if it has one.</summary>
        public void Event(FsmEvent fsmEvent)
        {
            if (fsmEvent == null || ActiveState == null) return;
            foreach (var transition in ActiveState.Transitions)
            {
                if (transition.FsmEvent != null && transition.FsmEvent.Name == fsmEvent.Name)
                {
                    SwitchState(transition.ToFsmState ?? FindState(transition.ToState));
                    return;
                }
            }
        }

        public void SetState(string stateName)
        {
            Started = true;
            SwitchState(GetState(stateName));
        }

        void SwitchState(FsmState next)
        {
            if (ActiveState != null)
            {
                ActiveState.Exit();
                PreviousActiveState = ActiveState;
            }
            ActiveState = next;
            if (next == null) return;
            StateChanged?.Invoke(next);
            if (ActiveState == next) next.Enter();
        }
    }
}
