/*
 * Base asset type whose Guid string the databases here use as a key.
 */
using UnityEngine;

public class GenericDatabaseEntry : ScriptableObject
{
    public string Guid;
}
