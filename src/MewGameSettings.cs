/*
 * ScriptableObject of tuning values: time scale, level-one experience and upgrade cost factors,
 * required experience, starting lives, an amplify level with 1.0 as base, and purre magic
 * regeneration.
 */
using UnityEngine;

[System.Serializable]
public class MewGameSettings : ScriptableObject
{
    public float timeScale;

    public float levelOneExpFactor;
    [Tooltip("Percentage of cost applied to each cost level (eg. 0.9 means 90% cost/10% discount.")]
    public float levelOneReduceUpgradeCost;
    public float reduceExpRequired;

    public int initialLifeCount;

    [Tooltip("1.0 as base value.")]
    public float amplifyLevel;

    public float purreMagicAutoRegenInterval;
    public int purreMagicAutoRegenValue;
    public int purreMagicAdditionalRegenPerMaxManaCrystal;
}
