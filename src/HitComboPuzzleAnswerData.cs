/*
 * Describes a puzzle answer as a table of piece IDs, each with a required hit count, and answers
 * the base answer-data queries from that table. PopulateLiveAnswers expands the table into one
 * list element per required hit. The other overrides look only at which IDs appear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HitComboPuzzleAnswerData : PuzzleAnswerData
{
    public List<HitSeqCountInfo> hitSeqCountInfoTable = new List<HitSeqCountInfo>();

    public override IEnumerable<PuzzlePieceID> GetAllPuzzleAnswerPuzzlePieceIDs()
    {
        foreach (var info in hitSeqCountInfoTable)
        {
            yield return info.puzzlePieceID;
        }
    }

    /// <summary>
    /// The table must hold at least one entry. An empty list makes the index -1, and List throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public override PuzzlePieceID GetLastPuzzlePieceID()
    {
        return hitSeqCountInfoTable[hitSeqCountInfoTable.Count - 1].puzzlePieceID;
    }

    public override bool IsActivationPuzzlePiece(PuzzlePieceID puzzlePieceID)
    {
        foreach (var info in hitSeqCountInfoTable)
        {
            if (info.puzzlePieceID == puzzlePieceID)
            {
                return true;
            }
        }
        return false;
    }

    public override bool IsPuzzlePieceValidEntry(PuzzlePieceID puzzlePieceID)
    {
        foreach (var info in hitSeqCountInfoTable)
        {
            if (info.puzzlePieceID == puzzlePieceID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Example: entries (A, count 2) and (B, count 1) give [A, A, B]. A count of zero or less adds
    /// nothing for that piece.
    /// </summary>
    public override List<PuzzlePieceID> PopulateLiveAnswers()
    {
        var resultList = new List<PuzzlePieceID>();
        foreach (var info in hitSeqCountInfoTable)
        {
            for (int i = 0; i < info.count; i++)
            {
                resultList.Add(info.puzzlePieceID);
            }
        }
        return resultList;
    }
}

[Serializable]
public class HitSeqCountInfo
{
    public PuzzlePieceID puzzlePieceID;
    [Tooltip("How many times must this piece be hit to be a valid entry of the answer")]
    public int count = 1;
}
