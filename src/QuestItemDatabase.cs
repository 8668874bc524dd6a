/*
 * Keys quest items by their Guid; any other asset gets a null key.
 */
using ProjectStar;

public class QuestItemDatabase : DatabaseBase<QuestItemDatabase, QuestItem>
{
    protected override string GetKeyName(UnityEngine.Object targetAsset)
    {
        if (targetAsset is QuestItem questItem)
            return questItem.Guid;
        return null;
    }
}
