/*
 * Builds one BinaryFormatter that reads and writes save data: the constructor registers a
 * surrogate for each save type that needs custom handling, all under a StreamingContext covering
 * every state, and attaches a binder that checks every type name read from a stream. Serialize and
 * Deserialize share that single formatter, so the surrogate set and the binder apply in both
 * directions. Deserialize rewinds the stream first, so the stream must be seekable and a save is
 * always read from its start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Gardaro.Framework.FileSystem;
using Gardaro.ProjectStar;

public class CQ3Serializer : ISerializer
{
    /// <summary>
    /// Created once in the constructor and reused by every Serialize and Deserialize call.
    /// </summary>
    private BinaryFormatter formatter;

    public CQ3Serializer()
    {
        // Surrogates are looked up with the formatter's context, so this one instance is passed to
        // every AddSurrogate call and to the formatter.
        StreamingContext context = new StreamingContext(StreamingContextStates.All);
        SurrogateSelector selector = new SurrogateSelector();
        selector.AddSurrogate(typeof(UnityEngine.Vector3), context, new Vector3Surrogate());
        selector.AddSurrogate(typeof(ValueGauge), context, new ValueGaugeSurrogate());
        selector.AddSurrogate(typeof(KeyData), context, new KeyDataSurrogate());
        selector.AddSurrogate(typeof(ChestID), context, new ChestIdSurrogate());

        // Each HashSet of database entries gets the same generic surrogate, parameterized by the
        // database that holds that entry type; a new database-backed set type needs its own
        // registration here.
        selector.AddSurrogate(typeof(System.Collections.Generic.HashSet<KeyData>), context, new DatabaseDataHashsetSurrogate<KeyDatabase, KeyData>());
        selector.AddSurrogate(typeof(System.Collections.Generic.HashSet<ChestID>), context, new DatabaseDataHashsetSurrogate<ChestDatabase, ChestID>());
        selector.AddSurrogate(typeof(SaveGameKeyData.IntKeyDictionary), context, new IntKeyDictionarySurrogate());
        selector.AddSurrogate(typeof(SaveGameQuestData), context, new SaveGameQuestDataSurrogate());
        selector.AddSurrogate(typeof(SaveGameEquipmentData), context, new SaveGameEquipmentSurrogate());
        selector.AddSurrogate(typeof(SaveGameMagicMirrorEquipmentData), context, new SaveGameMagicMirrorEquipmentSurrogate());
        selector.AddSurrogate(typeof(SaveGameSpellData), context, new SaveGameSpellDataSurrogate());
        selector.AddSurrogate(typeof(SaveGameShipSpellData), context, new SaveGameShipSpellDataSurrogate());
        selector.AddSurrogate(typeof(SaveGameQuestItemData), context, new SaveGameQuestItemDataSurrogate());
        selector.AddSurrogate(typeof(System.Collections.Generic.HashSet<PuzzleAnswerData>), context, new DatabaseDataHashsetSurrogate<PuzzleAnswerDatabase, PuzzleAnswerData>());
        selector.AddSurrogate(typeof(System.Collections.Generic.HashSet<ShipBlueprintItemData>), context, new DatabaseDataHashsetSurrogate<ShipBlueprintDatabase, ShipBlueprintItemData>());
        selector.AddSurrogate(typeof(SaveGameShipBlueprintLevelData), context, new SaveGameShipBlueprintLevelItemDataSurrogate());
        selector.AddSurrogate(typeof(AchievementTrackerDictionary), context, new AchievementTrackerDictionarySurrogate());
        selector.AddSurrogate(typeof(System.Collections.Generic.HashSet<TavernWantedPosterData>), context, new DatabaseDataHashsetSurrogate<TavernWantedPosterDatabase, TavernWantedPosterData>());

        selector.AddSurrogate(typeof(SaveGameControllerMapData), context, new SaveGameControllerMapSurrogate());

        formatter = new BinaryFormatter(selector, context);
        // Without this binder the formatter would load any type named in the stream; with it, a
        // refused type aborts Deserialize with a SerializationException.
        formatter.Binder = new SaveTypeBinder();
    }

    public T Deserialize<T>(Stream stream)
    {
        // Rewinds so a stream that was just written or partly read is read from the beginning; a
        // non-seekable stream throws here. The cast throws InvalidCastException if the root object
        // is not a T.
        stream.Position = 0;
        return (T)formatter.Deserialize(stream);
    }

    public void Serialize(Stream stream, object obj)
    {
        // Writes at the stream's current position, without rewinding first.
        formatter.Serialize(stream, obj);
    }

    /// <summary>
    /// Admits only the types a save holds: the game's own, Vector3, the System primitives and
    /// strings, and Lists and HashSets of those (with a HashSet's default comparer); any other type
    /// in the file stops the load.
    /// </summary>
    private class SaveTypeBinder : SerializationBinder
    {
        /// <summary>
        /// Open generic definitions, compared with a type's generic definition in IsSaveType; the
        /// comparer entry lets a HashSet's default equality comparer pass the check.
        /// </summary>
        static readonly Type[] collections = { typeof(List<>), typeof(HashSet<>), Type.GetType("System.Collections.Generic.GenericEqualityComparer`1") };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // An unresolvable name yields null and is refused the same way as a disallowed type.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsSaveType(type))
            {
                throw new SerializationException("A save cannot hold the type " + typeName);
            }
            return type;
        }

        static bool IsSaveType(Type type)
        {
            if (type.IsArray)
            {
                // For example, KeyData[] passes because KeyData is in this assembly, and
                // string[][] recurses twice down to string.
                return IsSaveType(type.GetElementType());
            }
            // Every type argument must pass first: List<KeyData> passes (KeyData from this
            // assembly, List<> listed), List<object> fails on object, and Dictionary<string,int>
            // passes its arguments but fails below because Dictionary<,> is not listed.
            if (type.IsGenericType && !Array.TrueForAll(type.GetGenericArguments(), IsSaveType))
            {
                return false;
            }
            Type definition = type.IsGenericType ? type.GetGenericTypeDefinition() : type;
            return definition.Assembly == typeof(CQ3Serializer).Assembly || definition == typeof(UnityEngine.Vector3)
                || definition.IsPrimitive || definition == typeof(string) || Array.IndexOf(collections, definition) >= 0;
        }
    }
}
