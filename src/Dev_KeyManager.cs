#if DEBUG_MENU

using UnityEngine;

using ProjectStar.UI;

public class Dev_KeyManager
{
    public KeyData keySelection;
    [Header("Multiple Keys")]
    public KeyData[] keyList;
    public KeySet keySet;
    public QuestItem questItemSelection;

    private void AddKey()
    {
        if (SaveGameKeyData.currSaveFileInstance != null)
        {
            SaveGameKeyData.currSaveFileInstance.AddKey(keySelection);
        }
    }

    private void AddKeys()
    {
        if (SaveGameKeyData.currSaveFileInstance != null)
        {
            foreach (var key in keyList)
            {
                SaveGameKeyData.currSaveFileInstance.AddKey(key);
            }
        }
    }

    private void AddKeysFromKeySet()
    {
        if (SaveGameKeyData.currSaveFileInstance != null)
        {
            foreach (var key in keySet.keys)
            {
                SaveGameKeyData.currSaveFileInstance.AddKey(key);
            }
        }
    }

    private void AddQuestItem()
    {
        GameplayHelper.AwardQuestItem(questItemSelection, null);
    }
}
#endif // DEBUG_MENU
