/// <summary>
/// Limits the bounds of a RangedFloat field in the inspector.
/// </summary>
public class MinMaxRangeAttribute : System.Attribute
{
    public float min;
    public float max;

    public MinMaxRangeAttribute(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}
