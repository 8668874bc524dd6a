/*
 * Holds per-part-type equipment counts in a serialized table and serves as the keyed asset
 * database for equipment items. Counts come only from partTypeCountTable. The excluded list lowers
 * the count for the part type asked about. Count reports the sum over every part type.
 */
using ProjectStar;
using ProjectStar.Data;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EquipmentDatabase : DatabaseBase<EquipmentDatabase, EquipmentItemData>
{
    [System.Serializable]
    public class PartTypeCountDictionary : UnitySerializedDictionary<EquipmentPartType, int> { }
    public PartTypeCountDictionary partTypeCountTable = new PartTypeCountDictionary();

    [Tooltip("Excluded from inventory count display")]
    public List<EquipmentItemData> excludedPartTypeTable = new List<EquipmentItemData>();

    // ------------------------
    public int GetPartTypeCount(EquipmentPartType partType)
    {
        // TryGetValue leaves results at 0 for a part type missing from the table, so unknown types
        // count as zero.
        partTypeCountTable.TryGetValue(partType, out int results);
        return results;
    }

    // Get inclusive counts, eg: total number of helmet + charm + weapons + armor that are not excluded from this catepgory
    public int GetInclusivePartTypeCount(EquipmentPartType partType)
    {
        var rawCount = GetPartTypeCount(partType);
        // Each excluded entry of the matching part type subtracts one, so a raw count of 10 with 2
        // excluded weapons gives 8. The result goes below zero if more items are excluded than
        // counted.
        var excludedCount = excludedPartTypeTable.Count(item => item.partType == partType);

        return rawCount - excludedCount;
    }

    // ----
    public int TotalEquipmentCount
    {
        get
        {
            int count = 0;

            foreach (var item in partTypeCountTable)
            {
                count += item.Value;
            }

            return count;
        }
    }

    /// <summary>
    /// Count ignores the stored assets and reports the table sum instead.
    /// </summary>
    public override int Count => TotalEquipmentCount;

    /// <summary>
    /// Equipment items are keyed by their Guid, and any other asset falls back to the base key.
    /// </summary>
    protected override string GetKeyName(Object targetAsset)
    {
        var equipItemAsset = targetAsset as EquipmentItemData;

        if (equipItemAsset != null)
            return equipItemAsset.Guid;

        return base.GetKeyName(targetAsset);
    }
}
