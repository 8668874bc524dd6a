/*
 * Supplies event reward data from an inline copy or from an EventRewardDataAsset, chosen by
 * useReference, together with an equipment level that defaults to 1.
 */
using System;
using ProjectStar.Data;
using UnityEngine;

[Serializable]
public class EventRewardDataInstance
{
    public bool useReference;
    
    
    [SerializeField] private EventRewardData _data;
    [SerializeField] private EventRewardDataAsset _dataAsset;
    
    public EventRewardData data
    {
        get
        {
            if (!useReference)
                return _data;
            
            return _dataAsset?.data;
        }
    }
    
    public int equipmentLevel = 1;
}
