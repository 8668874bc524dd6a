/*
 * Portal database keyed by each PortalID's Guid. TryGetValue returns false for a null key without
 * consulting contentTable, and otherwise passes the lookup to it.
 */
using ProjectStar;
using UnityEngine;

public class InstancePortalDatabase : DatabaseBase<InstancePortalDatabase, PortalID>
{
    protected override string GetKeyName(UnityEngine.Object targetAsset)
    {
        if (targetAsset is PortalID portalId)
            return portalId.Guid;
        return base.GetKeyName(targetAsset);
    }

    public bool TryGetValue(string key, out PortalID val)
    {
        if (key == null)
        {
            val = default(PortalID);
            return false;
        }
        
        return contentTable.TryGetValue(key, out val);
    }
}
