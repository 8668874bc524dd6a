/*
 * Saves a value gauge as its cap flag and its maximum and current ints, and on load builds a new
 * gauge from those three values without using the object passed in.
 */
using System.Runtime.Serialization;

public class ValueGaugeSurrogate : SurrogateBase
{
    public override void GetObjData(object obj, SerializationInfo info, StreamingContext context)
    {
        var valueGauge = (ValueGauge)obj;

        info.AddValue("capped", valueGauge.autoCapMaxValue);
        info.AddValue("maxValue", valueGauge.maxValue);
        info.AddValue("currValue", valueGauge.currValue);
    }

    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        var result = new ValueGauge()
        {
            autoCapMaxValue = info.GetBoolean("capped"),
            maxValue = info.GetInt32("maxValue"),
            currValue = info.GetInt32("currValue")
        };
        return result;
    }
}
