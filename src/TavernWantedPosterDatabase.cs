/*
 * Keys wanted-poster assets by their Guid and defers to the base key name for any other asset.
 */
using UnityEngine;

public class TavernWantedPosterDatabase : ProjectStar.DatabaseBase<TavernWantedPosterDatabase, TavernWantedPosterData>
{
    protected override string GetKeyName(Object targetAsset)
    {
        var chestKeyData = targetAsset as TavernWantedPosterData;
        if (chestKeyData != null)
        {
            return chestKeyData.Guid;
        }

        return base.GetKeyName(targetAsset);
    }
}
