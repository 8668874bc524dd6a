/*
 * Pairs a marker with its target and optional quest; only the marker field stays writable, and the
 * two-argument constructor leaves quest null.
 */
using UnityEngine;

public class PointOfInterestMappingInfo
{
    public readonly GameObject targetObj;
    public GameObject pointOfInterestObj;
    public readonly QuestData quest;

    public PointOfInterestMappingInfo(GameObject pointOfInterestObj, GameObject targetObj)
    {
        this.pointOfInterestObj = pointOfInterestObj;
        this.targetObj = targetObj;
    }

    public PointOfInterestMappingInfo(GameObject pointOfInterestObj, GameObject targetObj, QuestData quest) : this (pointOfInterestObj, targetObj)
    {
        this.quest = quest;
    }
}
