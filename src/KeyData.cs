/*
 * Key asset identified by its inherited Guid; IntKeyData adds nothing.
 */
using System;
using ProjectStar;
using UnityEngine;

[Serializable]
public class KeyData : GenericDatabaseEntry
{
    public void DoUpdateGuid()
    {

    }

}

public class IntKeyData : KeyData { }
