/*
 * Base record for a puzzle answer, holding loot, timing and ordering settings plus virtual queries
 * about its pieces that subclasses answer from their own piece data. The base queries return false
 * or null. Code calling them through this type must therefore handle null lists and sequences when
 * no override supplies them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Serialization;

[Serializable]
public class PuzzleAnswerData : GenericDatabaseEntry
{
    public LootTable lootTable;
    public float validAnswerDuration;
    [Tooltip("if false, sequence doesn't matter")]
    public bool puzzlePiecesOrderMatters;
    [Tooltip("can player repeat this answer even after being awarded for a previously successful answer attempt")]
    public bool repeatable;
    public bool resetWithMultipleHits;

    public virtual bool IsActivationPuzzlePiece(PuzzlePieceID puzzlePieceID)
    {
        return false;
    }

    public virtual List<PuzzlePieceID> PopulateLiveAnswers()
    {
        return null;
    }

    public virtual PuzzlePieceID GetLastPuzzlePieceID()
    {
        return null;
    }

    public virtual IEnumerable<PuzzlePieceID> GetAllPuzzleAnswerPuzzlePieceIDs()
    {
        return null;
    }

    public virtual bool IsPuzzlePieceValidEntry(PuzzlePieceID puzzlePieceID)
    {
        return false;
    }

    /// <summary>
    /// Lazily yields the chest ID of each loot item whose drop type is Chest. A null loot table
    /// gives an empty sequence, not null.
    /// </summary>
    public IEnumerable<ChestID> GetLootChestIDTable()
    {
        if (lootTable != null)
        {
            foreach (var item in lootTable.list)
            {
                if (item.dropType == LootTableItem.DropType.Chest)
                {
                    yield return item.chestID;
                }
            }
        }
    }

    public bool infiniteTimeDuration = true;
}
