/*
 * Saves a database entry as its guid string alone, and on load returns what the subclass's
 * database instance gives for that guid, so the loaded value comes from the lookup and is not
 * rebuilt.
 */
using System.Runtime.Serialization;
using ProjectStar;

public abstract class SurrogateDatabaseEntry<Database, Data> : SurrogateBase where Database : DatabaseBase<Database, Data> where Data : GenericDatabaseEntry
{
    protected abstract Database Instance { get; }

    public override void GetObjData(object obj, SerializationInfo info, StreamingContext context)
    {
        var myThing = (Data)obj;
        info.AddValue("guid", myThing.Guid);
    }

    public override object SetObjData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
    {
        var guid = info.GetString("guid");
        var data = Instance.GetEntry(guid);

        return data;
    }
}
