/*
 * Stores one EventRewardData as a ScriptableObject asset.
 */
using UnityEngine;

public class EventRewardDataAsset: ScriptableObject
{
    public EventRewardData data;
}
