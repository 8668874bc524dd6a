/*
 * Drives one quest's PlayMaker FSM from save data. On enable it replays a saved quest by
 * fast-forwarding through its recorded state history. A quest whose complete key is set is
 * disabled and saved as completed. Otherwise it tries to initialize the quest, and an autostart
 * quest with unmet prerequisites waits on key events for them. While the quest runs, each FSM
 * state change appends the state being left to stateHistory and rewrites the save entry, and that
 * is what the next load replays. For manually updated FSMs, enabling also registers the FSM on the
 * linked entity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Gardaro;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(PlayMakerFSM))]
public class QuestBehaviour : EntitasMono<GameEntity, GameContext>
{
    public QuestData questData;
    public PlayMakerFSM fsm;
    
    /// <summary>
    /// Child positions keyed by instance ID, captured in Awake. FastForwardToCurrentState moves the
    /// children back to these positions before replaying.
    /// </summary>
    Dictionary<int, Vector3> defaultChildPos = new Dictionary<int, Vector3>();
    /// <summary>
    /// Children hidden by TryInitializeQuest while prerequisites were unmet, shown again once they
    /// clear. Children that were already inactive are never added, so they stay hidden.
    /// </summary>
    HashSet<GameObject> disabledChildren = new HashSet<GameObject>();

    /// <summary>
    /// Set in OnDisable when the FSM was enabled. It decides whether fast-forward jumps with
    /// SetState or sets StartState before enabling.
    /// </summary>
    private bool previouslyInitialized = false;
    
    /// <summary>
    /// Actions gathered from the saved history, cleared and refilled on each fast-forward.
    /// </summary>
    List<IActionFastForwardable> ffList = new List<IActionFastForwardable>();
    List<IActionPreprocessFastForwardable> preprocessFFList = new List<IActionPreprocessFastForwardable>();
    public List<string> stateHistory;
    bool questDataIsNull => questData == null; 
    /// <summary>
    /// Gates saving in OnDisable. It is set once the quest has begun or is being restored, and
    /// cleared when initialization fails.
    /// </summary>
    bool started;
    GameEntity linkedEntity;
    /// <summary>
    /// The FSM starts disabled, so it runs only after OnEnable has chosen between restoring,
    /// waiting and starting.
    /// </summary>
    void Awake() {
        DisableFsmAndUnlinkFromEntitas();
        if (questDataIsNull) {
            Debug.LogError($"Quest Data for object {this.gameObject} is null!");
        }
		fsm.Fsm.StateChanged += OnFsmStateChange;
        if (questData.noSave) {
            // Quests that aren't saved restart their FSM from its start state each time they are
            // enabled.
            fsm.Fsm.RestartOnEnable = true;
        }
        foreach (Transform child in transform) {
            defaultChildPos.Add(child.GetInstanceID(), child.position);
        }
    }

    protected override void Link(GameEntity entity)
    {
        linkedEntity = entity;
    }

    void EnableFsmAndLinkToEntitas() {
        fsm.enabled = true;
        GameEntity e;
        // Only manually updated FSMs are handed to the entity, flagged to be updated on the next
        // frame.
        if (fsm.Fsm.ManualUpdate && UnityEntitasHelper.GetSpecificEntity<GameEntity>(this.gameObject, out e)) {
            e.ReplaceQuestFsm(fsm);   
            e.isQuestFsmUpdateNextFrame = true;
        }
    }

    void DisableFsmAndUnlinkFromEntitas() {
        fsm.enabled = false;
        GameEntity e;
        if (fsm.Fsm.ManualUpdate && UnityEntitasHelper.GetSpecificEntity<GameEntity>(this.gameObject, out e) && e.hasQuestFsm) {
            e.RemoveQuestFsm();
        }
    }

    protected override void OnEnable() {
        base.OnEnable();

        // A save entry takes priority over everything else. A completed entry deactivates the
        // object and stops here.
        if (SaveGameQuestData.currSaveFileInstance.questStates.TryGetValue(questData.Guid, out QuestSaveData questSave)) {
            DisableFsmAndUnlinkFromEntitas();
            if (questSave.completed) {
                this.gameObject.SetActive(false);
                return;
            }
            // This quest's spawner record is emptied or created, so the replay starts from an
            // empty record.
            var finishedSpawners = Contexts.sharedInstance.gameState.questFastForwardData.finishedSpawners;
            if (finishedSpawners.ContainsKey(questData)) {
                finishedSpawners[questData].Clear();
            }
            else {
                finishedSpawners[questData] = new Dictionary<UnitSpawner, int>();
            }
            ListenForQuestComplete();
            stateHistory = new List<string>(questSave.fsmStateHistory);
            started = true;
            // Replay runs as a coroutine, so the FSM stays disabled for at least one frame while
            // it runs.
            StartCoroutine(this.FastForwardToCurrentState(questSave));
        }
        else if (SaveGameKeyData.currSaveFileInstance.ContainsKey(questData.questCompleteKey)) {
            // The complete key is set but there is no save entry. The object is deactivated and
            // SaveFsmState writes a completed entry.
            DisableFsm();
            SaveFsmState();
        }
        else if (!TryInitializeQuest() && questData.autoStart) {
            SaveGameKeyData keyData = SaveGameKeyData.currSaveFileInstance;
            Dictionary<KeyData, Action> listenerData;
            if (!QuestPrerequisiteListenerTable.Instance.listenerTable.TryGetValue(questData, out listenerData)) {
                listenerData = new Dictionary<KeyData, Action>();
                QuestPrerequisiteListenerTable.Instance.listenerTable[questData] = listenerData;
            }
            foreach (var prerequisite in questData.prerequisites) {
                if (!keyData.ContainsKey(prerequisite)) {
                    Relays.keyEvents.GetKeyEvent(prerequisite).AddOnce(TryInitQuestCallback);
                    listenerData.Add(prerequisite, TryInitQuestCallback);
                }
            }
        }
        else {
            ListenForQuestComplete();
        }
    }

    /// <summary>
    /// Only multi-instance quests listen. DisableFsm then runs once when the complete key fires.
    /// </summary>
    void ListenForQuestComplete() {
        if (!questData.isMultiInstanceQuest) {
            return;
        }
        Relays.keyEvents.GetKeyEvent(questData.questCompleteKey).AddOnce(this.DisableFsm);
    }

    IEnumerator FastForwardToCurrentState(QuestSaveData questSave) {
        foreach (Transform child in transform) {
            if (defaultChildPos.TryGetValue(child.GetInstanceID(), out Vector3 position)) {
                child.position = position;
            }
        }
        yield return null;
        Debug.Log($"Loading quest {questData.name}");
        ffList.Clear();
        preprocessFFList.Clear();
        // A saved state that no longer exists in the FSM is looked up in the fallback database.
        // Without a fallback, the error is logged and the quest stays disabled.
        if (fsm.Fsm.GetState(questSave.currentFsmState) == null) {
            var fallbackDatabase = QuestStatesDatabase.Instance.questFallback;
            if (fallbackDatabase.ContainsKey(questData) && fallbackDatabase[questData].ContainsKey(questSave.currentFsmState)) {
                var fallbackInfo = fallbackDatabase[questData][questSave.currentFsmState];
                // A restart drops the save entry, the history and the spawner record, then enables
                // the FSM without setting a start state.
                if (fallbackInfo.restartEntireQuest) {
                    SaveGameQuestData.currSaveFileInstance.questStates.Remove(questData.Guid);
                    stateHistory.Clear();
                    Contexts.sharedInstance.gameState.questFastForwardData.finishedSpawners.Remove(questData);
                    EnableFsmAndLinkToEntitas();
                    yield break;
                }
                Debug.Log($"Found quest state fallback for state {questSave.currentFsmState}. Setting starting state for quest {questData.questName} to {fallbackInfo.fallbackStateName}");
                questSave.currentFsmState = fallbackInfo.fallbackStateName;
                // The history is cut from the fallback state's first occurrence onward. For
                // example, history A,B,C,D with fallback B keeps only A.
                if (questSave.fsmStateHistory.Contains(fallbackInfo.fallbackStateName)) {
                    int idx = questSave.fsmStateHistory.IndexOf(fallbackInfo.fallbackStateName);
                    questSave.fsmStateHistory.RemoveRange(idx, questSave.fsmStateHistory.Count - idx);
                }
            }
            else {
                Debug.LogError($"Starting state for quest {questData.name} (Attached to GameObject {this.gameObject.name}) cannot be set to state {questSave.currentFsmState} since it doesn't exist! This is usually due to the quest FSM having been updated since this save file was created.");
                yield break;
            }
        }
        // Every enabled action of each past state is gathered in history order, and missing states
        // are logged and skipped. The current state's own actions are not included, because
        // history holds only states that were left. All preprocess actions run before any normal
        // fast-forward, and a delayed action holds the loop until it reports complete.
        foreach (string stateName in questSave.fsmStateHistory) {
            FsmState state = fsm.Fsm.GetState(stateName);
            if (state == null) {
                Debug.LogError($"State {stateName} not found in quest {questData.name}; Quest might not have been loaded successfully. This is usually due to the quest FSM having been updated since this save file was created.");
                continue;
            }
            foreach (var action in state.Actions) {
                if (!action.Enabled) {
                    continue;
                }
                if (action is IActionFastForwardable ff) {
                    ffList.Add(ff);
                }

                if (action is IActionPreprocessFastForwardable preprocessFF) {
                    preprocessFFList.Add(preprocessFF);
                }
            }
        }
        foreach (IActionPreprocessFastForwardable preprocessFF in preprocessFFList) {
            preprocessFF.OnPreProcessFastForward(this);
        }
        foreach (var ff in ffList) {
            ff.OnFastForward(this);
            if (ff is IActionDelayedFastForwardable delayedFF && !delayedFF.IsFastForwardComplete()) {
                yield return new WaitUntil(delayedFF.IsFastForwardComplete);
            }
        }
        // An FSM that has run before is enabled and then jumped to the saved state. A fresh FSM
        // gets the saved state as its start state before enabling, so it begins there.
        if (previouslyInitialized) {
            EnableFsmAndLinkToEntitas();
            fsm.SetState(questSave.currentFsmState);
        }
        else {
            fsm.Fsm.StartState = questSave.currentFsmState;
            EnableFsmAndLinkToEntitas();
        }
    }

    /// <summary>
    /// On success, every prerequisite listener recorded for this quest is removed, because one-shot
    /// listeners on other keys would otherwise still fire.
    /// </summary>
    void TryInitQuestCallback() {
        if (!TryInitializeQuest()) {
            return;
        }
        if (!QuestPrerequisiteListenerTable.Instance.listenerTable.TryGetValue(questData, out var listenerData)) {
            return;
        }
        foreach (var keyAction in listenerData) {
            Relays.keyEvents.GetKeyEvent(keyAction.Key).RemoveOnce(keyAction.Value);
        }
    }
    
    /// <summary>
    /// When prerequisites clear, the object and FSM are enabled, hidden children are shown again
    /// and the FSM is reinitialized. Otherwise active children are hidden and remembered, and the
    /// FSM is disabled.
    /// </summary>
    public bool TryInitializeQuest() {
        if (questData.PrerequisitesCleared()) {
            this.gameObject.SetActive(true);
            EnableFsmAndLinkToEntitas();
            started = true;
            foreach (GameObject child in disabledChildren) {
                child.SetActive(true);
            }
            disabledChildren.Clear();
            fsm.Fsm.Reinitialize();
            return true;
        }
        foreach (Transform child in transform) {
            if (child.gameObject.activeSelf) {
                child.gameObject.SetActive(false);
                disabledChildren.Add(child.gameObject);
            }
        }
        DisableFsmAndUnlinkFromEntitas();
        started = false;
        return false;
    }
    
    /// <summary>
    /// Unlike TryInitializeQuest, this leaves children alone, doesn't reinitialize the FSM, and
    /// changes nothing when prerequisites are unmet.
    /// </summary>
    public bool StartQuest() {
        if (questData.PrerequisitesCleared()) {
            this.gameObject.SetActive(true);
            EnableFsmAndLinkToEntitas();
            started = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Skips the first entry into a state (no previous state), a re-entry into the same state, and
    /// any change while the FSM is disabled.
    /// </summary>
    void OnFsmStateChange(FsmState fsmState) {
        if (fsm.Fsm.PreviousActiveState != null && fsm.Fsm.PreviousActiveState.Name != fsmState.Fsm.ActiveStateName && fsm.enabled) {
            stateHistory.Add(fsm.Fsm.PreviousActiveState.Name);
            SaveFsmState();
        }
    }

    /// <summary>
    /// SaveFsmState writes a completed entry only if the complete key is already set; otherwise it
    /// saves the current state. Experience is scaled by the multiplier and floored: 25 × 1.5 = 37.5
    /// gives 37. The panel, however, shows the unscaled values.
    /// </summary>
    public void OnCompleteQuest() {
        DisableFsm();
        SaveFsmState();
        if (questData != null) {
            Contexts.sharedInstance.gameState.gold.value.currValue += questData.goldReward;
            int expReward = Mathf.FloorToInt(questData.expReward * GameplayHelper.MewGameGetExperienceMultiplier());
            Contexts.sharedInstance.gameState.experience.value.currValue += expReward;
            
            if (questData.goldReward > 0 || questData.expReward > 0) {
                QuestCompleteInfo info = new QuestCompleteInfo(questData.goldReward, questData.expReward);
                Contexts.sharedInstance.gUI.questCompletePanel.value.Show(info);
            }
        }

        QuestCheckpointDatabase.Instance.ValidateCompletedQuest(questData); 
    }

    /// <summary>
    /// Deactivating the object triggers OnDisable. Actions in the active state that implement
    /// IActionOnDisable are also notified here.
    /// </summary>
    void DisableFsm()
    {
        this.gameObject.SetActive(false);
        List<FsmStateAction> actions = fsm.Fsm.ActiveState?.ActiveActions;
        if (actions != null) {
            foreach (FsmStateAction action in actions) {
                if (action is IActionOnDisable ondisable) {
                    ondisable.OnDisabled();
                }
            }
        }
    }

    /// <summary>
    /// Keeps fsm pointing at this object's PlayMakerFSM whenever the component is edited.
    /// </summary>
    private void OnValidate() {
        fsm = GetComponent<PlayMakerFSM>();
    }

    /// <summary>
    /// Listeners are removed first, even during quit or game over. Saving and action notification
    /// happen only for a started quest with a loaded save slot.
    /// </summary>
    void OnDisable() {
        Relays.keyEvents.GetKeyEvent(questData.questCompleteKey).RemoveOnce(DisableFsm);
        QuestPrerequisiteListenerTable.Instance.ClearListener(questData);
        if (QuitUtility.isQuitting) {
            return;
        }
        if (Contexts.sharedInstance.framework.isGameOver) {
            return;
        }
        if (!started) {
            return;
        }
        if (SaveGameManager.Instance.currSaveSlot == null) {
            return;
        }
        SaveFsmState();
        //Call this separately because the StateChanged event doesn't get called on disable
        if (fsm.Fsm.ActiveState != null) {
            List<FsmStateAction> actions = fsm.Fsm.ActiveState?.ActiveActions;
            foreach (FsmStateAction action in actions) {
                if (action is IActionOnDisable ondisable) {
                    ondisable.OnDisabled();
                }
            }
        }
        if (fsm.enabled) {
            previouslyInitialized = true;
        }
        DisableFsmAndUnlinkFromEntitas();
    }

    /// <summary>
    /// Notifies the active actions unless the game is quitting, then marks the linked entity
    /// destroyed so it doesn't outlive this object.
    /// </summary>
    protected override void OnDestroy()
    {
        if (!QuitUtility.isQuitting && fsm.Fsm.ActiveState != null) {
            List<FsmStateAction> actions = fsm.Fsm.ActiveState?.ActiveActions;
            foreach (FsmStateAction action in actions) {
                if (action is IActionOnDisable ondisable) {
                    ondisable.OnDisabled();
                }
            }
        }
        base.OnDestroy();
        if (linkedEntity != null) {
            linkedEntity.isDestroyed = true;
        }
    }

    /// <summary>
    /// A set complete key always writes an empty completed entry, even for noSave quests. Otherwise
    /// the active state is saved while the FSM is running, enabled or set to restart on enable, and
    /// failing that the previous state. If neither applies, nothing is written.
    /// </summary>
    void SaveFsmState() {
        bool completed = false;
        if (SaveGameKeyData.currSaveFileInstance.ContainsKey(questData.questCompleteKey)) {
            completed = true;
        }
        if (completed) {
            SaveGameQuestData.currSaveFileInstance.questStates[questData.Guid] = new QuestSaveData("", null, completed);
            return;
        }
        if (questData.noSave) {
            return;
        }
        if ((fsm.Fsm.Active || fsm.enabled || fsm.Fsm.RestartOnEnable) && !String.IsNullOrEmpty(fsm.Fsm.ActiveStateName)) {
            SaveGameQuestData.currSaveFileInstance.questStates[questData.Guid] = new QuestSaveData(fsm.Fsm.ActiveStateName, stateHistory, completed);
        }
        else if (fsm.Fsm.PreviousActiveState != null) {
            SaveGameQuestData.currSaveFileInstance.questStates[questData.Guid] = new QuestSaveData(fsm.Fsm.PreviousActiveState.Name, stateHistory, completed);
        }
    }
}
