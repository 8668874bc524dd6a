/*
 * Saves a Vector3 as three floats named x, y and z; on load the passed object is unboxed to a
 * copy, that copy's fields are set, and the copy is boxed as the result.
 */
using System.Runtime.Serialization;
using UnityEngine;

public class Vector3Surrogate : SurrogateBase
{
    public override void GetObjData(object obj, SerializationInfo info, StreamingContext context)
    {
        Vector3 vector3 = (Vector3)obj;
        info.AddValue("x", vector3.x);
        info.AddValue("y", vector3.y);
        info.AddValue("z", vector3.z);
    }

    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        Vector3 vector3 = (Vector3)obj;
        vector3.x = info.GetSingle("x");
        vector3.y = info.GetSingle("y");
        vector3.z = info.GetSingle("z");
        return vector3;
    }
}
