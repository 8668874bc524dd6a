/*
 * Keys puzzle answer entries by their Guid, falling back to the base key for any asset that is not
 * PuzzleAnswerData, since the as cast yields null.
 */
using System;
using UnityEngine;
using ProjectStar;

[Serializable]
public class PuzzleAnswerDatabase : DatabaseBase<PuzzleAnswerDatabase, PuzzleAnswerData>
{
    protected override string GetKeyName(UnityEngine.Object targetAsset)
    {
        var puzzleAnswerData = targetAsset as PuzzleAnswerData;
        if (puzzleAnswerData != null)
        {
            return puzzleAnswerData.Guid;
        }

        return base.GetKeyName(targetAsset);
    }
}
