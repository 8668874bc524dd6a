/*
 * Chooses, by useReference, between inline level data and the data of a referenced asset.
 */
using System;
using UnityEngine;

[Serializable]
public class TavernTalesLevelDataInfo
{
    public bool useReference;
    [SerializeField]
    private TavernTalesLevelData _data;
    [SerializeField]
    private TavernTalesLevelDataAsset _dataAsset;
    public TavernTalesLevelData data
    {
        get
        {
            if (!useReference) return _data;
            // With no asset assigned, this yields null.
            return _dataAsset?.data;
        }
    }
}
