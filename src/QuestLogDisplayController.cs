/*
 * Shows a quest-log line when the inventory's QuestItem tab is linked. It checks the priority
 * table's entries in order and shows the first one whose keys are all in the current save slot. It
 * hides every line when another tab is linked or the inventory panel hides. Text objects are
 * pooled, so inactive instances are reused before a new one is instantiated under the display
 * root.
 */
using Entitas;
using System.Collections.Generic;
using Gardaro;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ProjectStar.Localization;
using DG.Tweening;
using DG.Tweening.Core;

public class QuestLogDisplayController : MonoBehaviour, IUIInventoryTabLinkListener
{
    public RectTransform questLogDisplayRoot;
    public TextMeshProUGUI questLogPrefab;
    List<GameObject> spawnedQuestLogs = new List<GameObject>();

    void Start()
    {
        GUIEntity inventoryPanelEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
        if (inventoryPanelEntity != null)
        {
            inventoryPanelEntity.AddUIInventoryTabLinkListener(this);
        }

        InventoryPanelComponent inventoryPanelComponent = Contexts.sharedInstance.gUI.inventoryPanel;
        if (inventoryPanelComponent != null)
        {
            inventoryPanelComponent.value.onPanelHide.AddListener(Shutdown);
        }
    }

    public void OnUIInventoryTabLink(GUIEntity entity, UITabBtn value)
    {
        if (value.tabLink == GenericTabType.QuestItem)
        {
            // Reselecting the active tab skips creation, so a second line is not added on top of
            // the one already shown.
            if (!value.buttonState.HasFlag(UIButton.ButtonState.ReselectedConfirmed))
            {
                CreateQuestLogs();
            }
        }
        else
        {
            Shutdown();
        }
    }

    #region ...
    private void CreateQuestLogs()
    {
        QuestLogDataPriorityTable QuestLogDataPriorityTable = AddressableSingletonScriptableObject<GameConfig>.Instance.questLogDataPriorityTable;
        SaveGameKeyData savedKeyData = SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot.savedKeyData;


        IEnumerable<QuestLogData> setQuestLogDatas = QuestLogDataPriorityTable.GetPrioritizedEntries();
        
        foreach(QuestLogData questLogData in setQuestLogDatas)
        {
            bool passCheck = true;
            // An entry passes only if every key is in the save, so an entry with no keys always
            // passes.
            foreach (KeyData key in questLogData.keys)
            {
                if (!savedKeyData.ContainsKey(key))
                {
                    passCheck = false;
                    break;
                }
            }

            if (passCheck)
            {
                string message = LocalizationTools.TranslateOrDefault(questLogData.displayMessageTerm, questLogData.displayMessage);
                GetAvailableQuestLogDisplay().text = message;
                // Stop at the first passing entry, so at most one line is shown per call.
                break;
            }
        }
    }

    private void Shutdown()
    {
        spawnedQuestLogs.ForEach(item => {
            item.SetActive(false);
        });
    }


    TextMeshProUGUI GetAvailableQuestLogDisplay()
    {
        // Reuse any instance that is inactive in the hierarchy; after Shutdown deactivates them
        // all, every instance can be reused.
        GameObject availInstance = spawnedQuestLogs.Find(item => !item.activeInHierarchy);
        if (!availInstance)
        {
            availInstance = Instantiate(questLogPrefab).gameObject;
            // SetParent with default arguments keeps the world transform, which can change local
            // scale, so localScale is reset to one below.
            availInstance.transform.SetParent(questLogDisplayRoot);
            spawnedQuestLogs.Add(availInstance);
        }
        availInstance.gameObject.SetActive(true);

        availInstance.transform.localScale = new Vector3(1f, 1f, 1f);
        return availInstance.GetComponent<TextMeshProUGUI>();
    }

    private struct QuestCheckpointInfoBundle
    {
        public QuestData questDataRef;
        public List<QuestCheckpointDatabase.QuestCheckpointInfo> infoTable;
        public int priorityIndex;

        public QuestCheckpointInfoBundle(
            QuestData questDataInput,
            List<QuestCheckpointDatabase.QuestCheckpointInfo> infoTableInput,
            int priorityIndexInput
        )
        {
            questDataRef = questDataInput;
            // Copies the entries into a new list, so later changes to the caller's list do not
            // affect the bundle.
            infoTable = new List<QuestCheckpointDatabase.QuestCheckpointInfo>();
            infoTable.AddRange(infoTableInput);
            priorityIndex = priorityIndexInput;
        }
    }
    #endregion
}
