/*
 * Database of KeyData assets keyed by Guid; other assets use the base key name.
 */
using ProjectStar;
using UnityEngine;

public class KeyDatabase : DatabaseBase<KeyDatabase, KeyData>
{
    protected override string GetKeyName(UnityEngine.Object targetAsset)
    {
        if (targetAsset is KeyData keyData)
            return keyData.Guid;
        return base.GetKeyName(targetAsset);
    }
}
