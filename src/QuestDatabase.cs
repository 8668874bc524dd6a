/*
 * Count also includes the hidden item quests, which are held outside the base table.
 */
using ProjectStar;

public class QuestDatabase : DatabaseBase<QuestDatabase, QuestData>
{
    public SerializableHashSet<QuestData> hiddenItemQuestList;

    public override int Count { get { return base.Count + hiddenItemQuestList.Count; } }
}
