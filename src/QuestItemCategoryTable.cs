/*
 * Asset holding the list of quest item category names that QuestItem validates against.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QuestItemCategoryTable : ScriptableObject
{
    public List<string> contentTable = new List<string>();
}
