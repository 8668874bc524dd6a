using System;
using System.Runtime.Serialization;
using UnityEngine;

//base class used to catch and log all errors during serialization/deserialization
//inheriting scripts should be called MySerializableTypeSurrogate
public abstract class SurrogateBase : ISerializationSurrogate
{
    /// <summary>
    /// Subclasses implement the actual write here; GetObjectData wraps it with logging and always
    /// rethrows.
    /// </summary>
    public abstract void GetObjData(object obj, SerializationInfo info, StreamingContext context);
    /// <summary>
    /// Subclasses implement the actual read here; whatever it returns is what SetObjectData hands
    /// back to the formatter.
    /// </summary>
    public abstract object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector);
    
    /// <summary>
    /// Logs the failure by exception type, then rethrows the original exception so the formatter
    /// still sees it.
    /// </summary>
    public virtual void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
    {
        try
        {
            GetObjData(obj, info, context);
        }
        catch (Exception e)
        {
            // ArgumentNullException is checked first and logged without the info details.
            var ane = e as ArgumentNullException;
            if (ane != null)
            {
                Debug.LogError(string.Format("Argument Null Exception: {0}", ane));
            }
            else
            {
                var se = e as SerializationException;
                if (se != null)
                {
                    // Only this branch and the general one read info.FullTypeName, so they depend
                    // on info being non-null.
                    Debug.LogError(string.Format("Serialization Exception for object with info {0} with FullTypeName {1} : {2}", info, info.FullTypeName, se));
                }
                else
                {
                    Debug.LogError(string.Format("Exception for object with info {0} with FullTypeName {1} : {2}", info, info.FullTypeName, e));
                }
            }
            // Always rethrow the error.
            // Don't swallow a serialization error and return because this can break the serialized data
            // This may cause null refs and should be addressed accordingly
            throw;
        }
    }

    /// <summary>
    /// Same logging-then-rethrow wrapper as GetObjectData, with an extra branch for
    /// InvalidCastException from the casts in subclasses.
    /// </summary>
    public virtual object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        try
        {
            return SetObjData(obj, info, context, selector);
        }
        catch (Exception e)
        {
            var ane = e as ArgumentNullException;
            if (ane != null)
            {
                Debug.LogError(string.Format("Argument Null Exception: {0}", ane));
            }
            else
            {
                // Casting a stored value, or obj, to the wrong type surfaces here rather than as a
                // SerializationException.
                var ice = e as InvalidCastException;
                if (ice != null)
                {
                    Debug.LogError(string.Format("Invalid Cast Exception: {0}", ice));
                }
                else
                {
                    var se = e as SerializationException;
                    if (se != null)
                    {
                        Debug.LogError(string.Format("Serialization Exception for object with info {0} with FullTypeName {1} : {2}", info, info.FullTypeName, se));
                    }
                    else
                    {
                        Debug.LogError(string.Format("Exception for object with info {0} with FullTypeName {1} : {2}", info, info.FullTypeName, e));
                    }
                }
            }
            // Always rethrow the error.
            // Don't swallow a serialization error and return because this can break the serialized data
            // This may cause null refs and should be addressed accordingly
            throw;
        }
    }
}
