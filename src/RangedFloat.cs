/// <summary>
/// A float range edited as a pair of bounds.
/// </summary>
[System.Serializable]
public struct RangedFloat
{
    public float minValue;
    public float maxValue;

    public RangedFloat(float min, float max)
    {
        minValue = min;
        maxValue = max;
    }
}
