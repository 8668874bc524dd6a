  /*
   * Static helpers for PlayMaker actions that build display names with an optional NO WAIT suffix,
   * flag the entity behind an FSM's GameObject for per-frame or this-frame quest updates, and list
   * the states reachable from an FSM's start state.
   */
  using System.Collections.Generic;
  using HutongGames.PlayMaker;
  using HutongGames.PlayMaker.Actions;
  using ProjectStar;

  public static class PlayMakerUtils {
    public static string GetActionName(FsmStateAction action) => StringUtils.SplitCamelCase(action.GetType().Name);

    public static string GetNoWaitNaming(FsmStateAction action, FsmBool noWait) {
      return GetNoWaitNaming(action, noWait.Value);
    }

    public static string GetNoWaitNaming(FsmStateAction action, bool noWait) {
      return GetNoWaitNaming(GetActionName(action), noWait);
    }

    /// <summary>
    /// Appends " : NO WAIT" only when noWait is true; otherwise the name is returned unchanged.
    /// </summary>
    public static string GetNoWaitNaming(string actionName, bool noWait) {
      if (noWait) {
        actionName += " : NO WAIT";
      }

      return actionName;
    }

    public static void UpdateFsmUpdateStatus(this Fsm fsm, bool updateEveryFrame) {
      if (fsm.GameObject.GetSpecificEntity(out GameEntity entity)) {
        entity.isQuestFsmUpdateEveryFrame = updateEveryFrame;
      }
    }

    /// <summary>
    /// Sets the flag only for FSMs on manual update; FSMs that update themselves and GameObjects
    /// with no GameEntity are left alone.
    /// </summary>
    public static void UpdateFsmThisFrame(this Fsm fsm) {
      if (fsm.GameObject.GetSpecificEntity(out GameEntity entity)) {
        if (fsm.ManualUpdate) {
          entity.isQuestFsmUpdateThisFrame = true;
        }
      }
    }

	public static string GetFormattedFsmName(FsmStateAction action) => action.Fsm.GameObjectName + " - " + action.Fsm.ActiveStateName + " - " + GetActionName(action);

    /// <summary>
    /// Breadth-first walk from the start state. A state reached by several transitions can be
    /// queued more than once but is added once, because the visited check runs on dequeue. States
    /// the start cannot reach are left out.
    /// </summary>
    public static List<FsmState> GetFsmStatesBreadthFirst(this Fsm fsm) {
      FsmState state = fsm.GetState(fsm.StartState);
      List<FsmState> visitedStates = new List<FsmState>();
      Queue<FsmState> playerQueue = new Queue<FsmState>();

      playerQueue.Enqueue(state);
      while (playerQueue.Count > 0) {
        state = playerQueue.Dequeue();
        if (!visitedStates.Contains(state)) {
          visitedStates.Add(state);
          foreach (var transition in state.Transitions) {
            playerQueue.Enqueue(transition.ToFsmState);
          }
        }
      }

      return visitedStates;
    }
  }
