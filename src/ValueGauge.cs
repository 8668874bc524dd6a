/*
 * Integer gauge with a current and a maximum value that relays every change. Setting current
 * raises a value-changed event with the old and new values, and setting max raises a max-changed
 * event. With auto-capping on, current is clamped to 0..max, and lowering max re-clamps current.
 * The silent setters, CopyValues and the copy constructor write the fields directly and raise no
 * events.
 */
using System;
using Sigtrap.Relays;

[Serializable]
public class ValueGauge {
    public Relay<int, int> onValueChangedEvent = new Relay<int, int>();
    public Relay<int> onMaxValueChangedEvent = new Relay<int>();

    protected int _currValue;
    protected int _maxValue;
    public virtual int currValue {
        get => _currValue;
        set {
            var prevValue = _currValue;

            if (autoCapMaxValue) {
                _currValue = UnityEngine.Mathf.Clamp(value, 0, _maxValue);
            }
            else {
                _currValue = value;
            }
            onValueChangedEvent.Dispatch(prevValue, _currValue);
        }
    }
    public int maxValue {
        get => _maxValue;
        set {
            _maxValue = value;
            if (autoCapMaxValue) {
                // Re-clamping goes through the currValue setter, so a value-changed event fires
                // before max-changed, even when current does not change.
                currValue = UnityEngine.Mathf.Clamp(_currValue, 0, _maxValue);
            }
            onMaxValueChangedEvent.Dispatch(_maxValue);
        }
    }
    public float ratio => (float)currValue / (float)maxValue;
    public virtual bool autoCapMaxValue { get; set; }
    public bool valueIsMaxed => currValue >= maxValue;

    public ValueGauge() {
    }

    public ValueGauge(int value) : this(value, value) {
    }

    public ValueGauge(int curr, int max) : this(curr, max, true) {
    }

    /// <summary>
    /// autoCapMaxValue is assigned only after both values are set. In the base class the flag is
    /// still false at that point, so the initial values are not clamped: (15, 10) keeps current at
    /// 15.
    /// </summary>
    public ValueGauge(int curr, int max, bool autoCapValue) {
        maxValue = max;
        currValue = curr;
        autoCapMaxValue = autoCapValue;
    }

    public ValueGauge(ValueGauge other) {
        this._currValue = other._currValue;
        this._maxValue = other._maxValue;
        this.autoCapMaxValue = other.autoCapMaxValue;
    }

    public void CopyValues(ValueGauge other) {
        this._currValue = other._currValue;
        this._maxValue = other._maxValue;
        this.autoCapMaxValue = other.autoCapMaxValue;
    }

    public void SilentSetValues(int currVal, int maxVal) {
        SilentSetCurr(currVal);
        SilentSetMax(maxVal);
    }

    public void SilentSetCurr(int currVal) {
        _currValue = currVal;
    }

    public void SilentSetMax(int maxVal) {
        _maxValue = maxVal;
    }

    public static implicit operator int(ValueGauge valueGauge) {
        return valueGauge.currValue;
    }
}
