/*
 * Records a quest checkpoint (a location and a display message) in the shared
 * QuestCheckpointDatabase for the owning quest, both on enter and on quest fast-forward. It also
 * implements the localization hooks: it builds a term key from a generated random id, exports the
 * message under that term, and reads a translated message back. The id stays -1 until first
 * generated, and both ErrorCheck and GenerateLocalizedTerm fill it in.
 */
using HutongGames.PlayMaker;
using ProjectStar;
using ProjectStar.Localization;
using Gardaro;
using UnityEngine;
using System.Collections.Generic;
using System;

[ActionCategory("Custom - Quests")]
public class QuestCheckpoint : FsmStateAction, IActionFastForwardable, ILocalizableAction
{
    public FsmGameObject location;
    [TextArea]
    [UIHint(UIHint.TextArea)]
    public string displayMessage;

    [Readonly]
    public int uniqueID = -1;

    public string displayMessageTerm;

    public override void OnEnter()
    {
        UpdateQuestCheckpointInfo();
        Finish();
    }

    public void OnFastForward(QuestBehaviour quest)
    {
        UpdateQuestCheckpointInfo();
    }

    void UpdateQuestCheckpointInfo()
    {
        QuestData questData = null;
        if (Owner.TryGetComponent(out QuestBehaviour questBehaviour))
        {
            questData = questBehaviour.questData;
        }
        
        var tempLocation = new Vector3();
        // With no location set, the checkpoint is stored at the origin (0,0,0).
        if (location != null && location.Value != null)
        {
            tempLocation = location.Value.transform.position;
        }

        var info = new QuestCheckpointDatabase.QuestCheckpointInfo(tempLocation, displayMessage, displayMessageTerm, -1);
        AddressableSingletonScriptableObject<QuestCheckpointDatabase>.Instance.UpdateEntry(questData, info);
    }

    public override string ErrorCheck()
    {
        GenerateUniqueID();
        return "";
    }
    
    public void GenerateLocalizedTerm(string prefix, IDictionary<string, string> collection)
    {
        GenerateUniqueID();
        // An existing term is kept, so generating again does not rename it.
        if (!string.IsNullOrEmpty(displayMessageTerm))
        {
            return;
        }
        
        // Example: the prefix "Quests/Forest" gives actionName "Forest", and with id 42 the term
        // becomes "QuestCheckpoint/Forest_QuestCheckpoint_42". The first path segment is only used
        // for its length, because the collection name is replaced by a fixed one.
        var collectionName = prefix.Split('/')[0];
        var actionName = prefix.Substring(collectionName.Length + 1);

        collectionName = "QuestCheckpoint";
        var term = string.Format("{0}/{1}_QuestCheckpoint_{2}", collectionName, actionName, uniqueID);

        displayMessageTerm = term;
    }
    
    public void GenerateUniqueID()
    {
        // -1 means no id yet, and an existing id is never replaced here. Random.Range with int
        // bounds excludes the maximum, so ids run from 0 to int.MaxValue - 1.
        if (uniqueID == -1)
        {
            Debug.Log("generating new id " + uniqueID);
            uniqueID = UnityEngine.Random.Range(0, int.MaxValue);
        }
    }
    
    public void GetActionContent(IDictionary<string, string> collection)
    {
        collection[displayMessageTerm] = displayMessage;
    }
    
    /// <summary>
    /// Clearing the term lets the next GenerateLocalizedTerm build a new one. With regerateIds true
    /// the id is reset as well, so a new random id is drawn.
    /// </summary>
    public void RemoveGeneratedTerm(bool regerateIds)
    {
        displayMessageTerm = string.Empty;
        if (regerateIds)
            uniqueID = -1;
    }
    
    public void SetActionContent(IDictionary<string, string> collection)
    {
        // The message is left unchanged when there is no term or the collection does not contain
        // it.
        if (!string.IsNullOrEmpty(displayMessageTerm))
        {
            if (collection.TryGetValue(displayMessageTerm, out var result))
            {
                displayMessage = result;
            }
        }
    }
}
