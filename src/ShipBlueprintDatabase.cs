/*
 * Ship blueprint database that keys blueprints by Guid and uses the base key for other assets.
 */
using ProjectStar;
using ProjectStar.Data;
using UnityEngine;

public class ShipBlueprintDatabase : DatabaseBase<ShipBlueprintDatabase, ShipBlueprintItemData>
{
    protected override string GetKeyName(Object targetAsset)
    {
        var shipItemAsset = targetAsset as ShipBlueprintItemData;

        if (shipItemAsset != null)
            return shipItemAsset.Guid;

        return base.GetKeyName(targetAsset);
    }
}
