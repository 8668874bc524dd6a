using System;
using UnityEngine;

[Serializable]
public class LevelValueGauge : ValueGauge
{
    /// <summary>
    /// Always reports false, so values are never clamped and may exceed the max.
    /// </summary>
    public override bool autoCapMaxValue { get => false; set => base.autoCapMaxValue = value; }
    // Makes it possible to continue to process a value without capping it on the max level. This is not possible with the ValueGauge class because
    // setting the current value above the max value will cap the value to the max value.
    public bool capped => maxValue > 0 && currValue >= maxValue;
    /// <summary>
    /// A max of zero or less means no cap, e.g. curr 7 with max 5 gives 5, with max 0 gives 7.
    /// </summary>
    public int CappedCurrLevel => maxValue <= 0 ? currValue : Math.Min(currValue, maxValue);

    public LevelValueGauge(int value) : base(value) {
    }

    public LevelValueGauge(int curr, int maxValue) : base(curr, maxValue) {
    }
}
