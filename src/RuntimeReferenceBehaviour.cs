/*
 * Registers its GameObject in the runtime lookup table under lookupKeyName while enabled. On
 * disable it can remove itself, but only if no other object has taken the key since.
 */
using UnityEngine;

public class RuntimeReferenceBehaviour : MonoBehaviour
{
    public string lookupKeyName;
    public bool removeReferenceOnDisable = false;

    public void OnEnable()
    {
        RuntimeLookupTable.Instance.Add(lookupKeyName, gameObject);
    }

    public void OnDisable()
    {
        if (removeReferenceOnDisable)
            RuntimeLookupTable.Instance.CheckAndRemove(lookupKeyName, gameObject);       
    }

    // For easy editor setup
    public void Reset()
    {
        lookupKeyName = gameObject.name;
    }
}
