/*
 * Serializable save-slot sections for completed puzzle answers, unlocked ship blueprints, and
 * blueprint levels with equipped blueprints. Each class has a static accessor that reaches the
 * current slot through SaveGameManager and returns null when no slot is loaded. Puzzle answers can
 * be added or looked up either by object or by GUID. The GUID forms first resolve the entry
 * through PuzzleAnswerDatabase, then defer to the object forms.
 */
using System.Collections.Generic;
using System;

namespace Gardaro.ProjectStar
{
    [Serializable]
    public class SaveGameCompletedPuzzleAnswerData
    {
        public static SaveGameCompletedPuzzleAnswerData currSaveFileInstance
        {
            get
            {
                SaveGameData currSaveSlot = SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot;
                return currSaveSlot == null ? null : currSaveSlot.savedGameCompletedPuzzleAnswerData;
            }
        }

        /// <summary>
        /// A set, so adding the same answer twice keeps only one entry.
        /// </summary>
        public HashSet<PuzzleAnswerData> completedPuzzleAnswerData = new HashSet<PuzzleAnswerData>();

        public void AddKey(PuzzleAnswerData data)
        {
            // Null is ignored, so if the lookup in AddKey(string) yields null, nothing is added.
            if (data == null)
                return;

            this.completedPuzzleAnswerData.Add(data);
        }

        public void AddKey(string guid)
        {
            PuzzleAnswerData puzzleAnswerData = AddressableSingletonScriptableObject<PuzzleAnswerDatabase>.Instance.GetEntry(guid);

            this.AddKey(puzzleAnswerData);
        }

        public bool ContainsKey(PuzzleAnswerData data)
        {
            return this.completedPuzzleAnswerData.Contains(data);
        }

        /// <summary>
        /// Resolves the GUID in PuzzleAnswerDatabase, then checks set membership on the resolved
        /// object.
        /// </summary>
        public bool ContainsKey(string guid)
        {
            PuzzleAnswerData puzzleAnswerData = AddressableSingletonScriptableObject<PuzzleAnswerDatabase>.Instance.GetEntry(guid);

            return this.ContainsKey(puzzleAnswerData);
        }
    }

    [Serializable]
    public class SaveGameShipBlueprintData
    {
        public static SaveGameShipBlueprintData currSaveFileInstance
        {
            get
            {
                SaveGameData currSaveSlot = SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot;
                return currSaveSlot == null ? null : currSaveSlot.savedGameShipBlueprintData;
            }
        }


        public HashSet<ShipBlueprintItemData> unlockedShipBlueprintData = new HashSet<ShipBlueprintItemData>();
    }

    [Serializable]
    public class SaveGameShipBlueprintLevelData
    {
        public static SaveGameShipBlueprintLevelData currSaveFileInstance
        {
            get
            {
                SaveGameData currSaveSlot = SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot;
                return currSaveSlot == null ? null : currSaveSlot.savedGameShipBlueprintLevelData;
            }
        }


        /// <summary>
        /// Maps a blueprint GUID to its unlocked level; UpdateInfo in SaveGameExtensions clears and
        /// refills it on each snapshot.
        /// </summary>
        public Dictionary<string, int> unlockedShipBlueprintLevelData = new Dictionary<string, int>();

        /// <summary>
        /// GUIDs of equipped ship blueprints, in the order the equipped collection yields them;
        /// rebuilt on each snapshot.
        /// </summary>
        public List<string> equippedShipBlueprintData = new List<string>();
    }
}
