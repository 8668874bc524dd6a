/*
 * Asset that groups a list of key data entries as one set.
 */
using System.Collections.Generic;
using UnityEngine;

public class KeySet : ScriptableObject
{
    public List<KeyData> keys;
}
