/*
 * Keeps map markers for target objects: AddOrGetPointOfInterest spawns one marker per target and
 * records it in a collection keyed by target and, when a quest is given, in that quest's list. An
 * entry is removed when a pooled target returns to the pool or, for other targets, when the
 * callback registered on their PointOfInterestTargetBehaviour fires. Quests can drop all their
 * markers at once, and the collection can be shown, hidden, cleared or dumped to a file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Gardaro.Framework.FileSystem;
using ProjectStar;
using UnityEngine;

public class PointOfInterestHandler : AddressableSingletonScriptableObject<PointOfInterestHandler>
{
    /// <summary>
    /// The keys are the destination GameObjs, the values are the map markers.
    /// </summary>
    private PointOfInterestCollection collection = new PointOfInterestCollection();

    // Key is the quest data and value is a list of points of interest related to it
    private Dictionary<QuestData, List<PointOfInterestMappingInfo>> questCollection = new Dictionary<QuestData, List<PointOfInterestMappingInfo>> ();
    
    
    /// <summary>
    /// On a ScriptableObject, Awake runs when the instance is created or loaded, so both maps start
    /// empty then.
    /// </summary>
    void Awake()
    {
        collection.Clear ();
        questCollection.Clear ();
    }
    
    
    public GameObject AddOrGetPointOfInterest (GameObject targetObj, QuestData questData = null)
    {
        // A target that already has a marker gets it back unchanged; a questData passed on this
        // call is then ignored.
        if (collection.Contains (targetObj))
        {
            return collection [targetObj].pointOfInterestObj;
        }

        GameObject spawnObj = GameObjectManager.Instance.Spawn ("QuestPointOfInterest", targetObj.transform.position, Quaternion.identity, true);
        
        PointOfInterestMappingInfo mappingInfo = new PointOfInterestMappingInfo (spawnObj, targetObj, questData);
        collection.Add (mappingInfo);
        
        if (questData != null)
        {
            if (!questCollection.TryGetValue (questData, out List <PointOfInterestMappingInfo> questMappingInfoList))
            {
                questCollection [questData] = questMappingInfoList = new List <PointOfInterestMappingInfo>();
            }
            
            questMappingInfoList.Add (mappingInfo);
        }
        
        // Pooled targets are cleaned up through the pool relay and return early, so they never get
        // a PointOfInterestTargetBehaviour.
        if (targetObj.TryGetComponent (out IPoolable poolable))
        {
            poolable.onReturnToPoolRelay.AddOnce (() => RemovePointOfInterest(targetObj));
            return spawnObj;
        }

        if (!targetObj.TryGetComponent (out PointOfInterestTargetBehaviour pointOfInterestBehaviour))
        {
            pointOfInterestBehaviour = targetObj.AddComponent <PointOfInterestTargetBehaviour> ();
        }
        pointOfInterestBehaviour.onDisableCallback.AddOnce (() => RemovePointOfInterest(targetObj));

        return spawnObj;
    }

    public void HideAllPointsOfInterest ()
    {
        foreach (PointOfInterestMappingInfo info in collection)
        {
            info.pointOfInterestObj.SetActive (false);
        }
    }
    
    public void ShowAllPointsOfInterest ()
    {
        foreach (PointOfInterestMappingInfo info in collection)
        {
            info.pointOfInterestObj.SetActive (true);
        }
    }
    
    public void RemovePointOfInterest (GameObject targetObj)
    {
        if (collection.TryGetValue (targetObj, out PointOfInterestMappingInfo poi))
        {
            collection.Remove (targetObj);

            // An entry with a quest always has a quest list, since AddOrGetPointOfInterest creates
            // one when adding it.
            if (poi.quest != null)
            {
                questCollection [poi.quest].Remove (poi);
            }
            
            // Clears the target's disable callbacks so the removal callback cannot run again for
            // an entry already gone.
            if (targetObj.TryGetComponent (out PointOfInterestTargetBehaviour pointOfInterestBehaviour))
            {
                pointOfInterestBehaviour.onDisableCallback.RemoveAll (true);    
            }
            
            // The marker may already be destroyed, so it is checked before despawning.
            if (poi.pointOfInterestObj != null)
            {
                GameObjectManager.Instance.DespawnNonEntity (poi.pointOfInterestObj);    
            }
        }
        else
        {
            // Reached, for example, when a pooled target whose quest markers were already removed
            // returns to the pool, since its relay callback is not cleared.
            Debug.LogWarning ($"{targetObj} is not found in Point of Interest collection!");
        }
    }

    public void RemoveQuestPointsOfInterest (QuestData quest)
    {
        if (!questCollection.TryGetValue (quest, out List <PointOfInterestMappingInfo> questMappingInfoList))
        {
            Debug.LogWarning ("No point of interests found for quest " + quest.questName + "!");
            return;
        }
        
        // Unlike RemovePointOfInterest, this removes entries by item, checks the target for null
        // first and despawns without checking the marker, then empties the quest's list instead of
        // removing the key.
        foreach (PointOfInterestMappingInfo pointOfInterest in questMappingInfoList)
        {
            collection.Remove (pointOfInterest);
            if ((pointOfInterest.targetObj != null) && (pointOfInterest.targetObj.TryGetComponent (out PointOfInterestTargetBehaviour pointOfInterestBehaviour)))
            {
                pointOfInterestBehaviour.onDisableCallback.RemoveAll (true);
            }
            GameObjectManager.Instance.DespawnNonEntity (pointOfInterest.pointOfInterestObj);
        }
        
        questMappingInfoList.Clear();
    }

    public void ClearAllPointsOfInterest()
    {
        // Iterates backwards because each removal shrinks collection; going forward would skip
        // entries.
        for (int i = collection.Count - 1; i >= 0; i--)
        {
            RemovePointOfInterest (collection [i].targetObj);
        }
    }
    #region Debug Logs

    public void DumpPointsOfInterestCollectionToFile ()
    {
        string logStr = GetPointsOfCollectionLog ();
        WriteToPoiDump (logStr);
    }

    private string GetPointsOfCollectionLog ()
    {
        string collectionLog = "-- Points of Interest Log --\n";
        
        //Count points of interest in quest collection
        int collectionQuestCount = 0;
        foreach (KeyValuePair <QuestData, List<PointOfInterestMappingInfo>> questCollectionEntry in questCollection)
        {
            collectionQuestCount += questCollectionEntry.Value.Count;
        }
        
        collectionLog += $"Collection Count: {collection.Count}\n";
        collectionLog += $"Quest Collection Count: {collectionQuestCount}";

        collectionLog += "\n\n\nCollection Dump: ";
        foreach (PointOfInterestMappingInfo mappingInfo in collection)
        {
            // Null quests print "Undefined" here but nothing in the quest dump below; missing
            // objects print -1 as their ID.
            collectionLog += "\nQuest: " + (mappingInfo.quest != null ? mappingInfo.quest.questName : "Undefined") + ", ";
            collectionLog += $"poiObj GameObj ID: {(mappingInfo.pointOfInterestObj != null ? mappingInfo.pointOfInterestObj.GetInstanceID() : -1)}, ";
            collectionLog += $"target ID: {(mappingInfo.targetObj != null ? mappingInfo.targetObj.GetInstanceID() : -1)}, ";
            collectionLog += "target name: " + (mappingInfo.targetObj != null ? mappingInfo.targetObj.name : null);
        }
        
        collectionLog += "\n\n\nQuest Collection Dump: ";
        foreach (KeyValuePair <QuestData, List<PointOfInterestMappingInfo>> questCollectionEntry in questCollection)
        {
            foreach (PointOfInterestMappingInfo mappingInfo in questCollectionEntry.Value)
            {
                collectionLog += "\nQuest: " + (mappingInfo.quest != null ? mappingInfo.quest.questName : null) + ", ";
                collectionLog += $"poiObj GameObj ID: {(mappingInfo.pointOfInterestObj != null ? mappingInfo.pointOfInterestObj.GetInstanceID() : -1)}, ";
                collectionLog += $"target ID: {(mappingInfo.targetObj != null ? mappingInfo.targetObj.GetInstanceID() : -1)}, ";
                collectionLog += "target name: " + (mappingInfo.targetObj != null ? mappingInfo.targetObj.name : null);
            }
        }

        collectionLog += "\n\n-- Log end --";
        return collectionLog;
    }
    
    private void WriteToPoiDump (string str)
    {
        var now = System.DateTime.Now;
        // The timestamp keeps dumps apart unless two are written within the same second.
        string fileName = Constants.Paths.dumpPath + $"/poicollectiondump {now:yyyy-MM-dd- Hmmss}.txt";

        IFileSystem fileSystem = Contexts.sharedInstance.framework.fileSystem.value;
        // ASCII encoding turns any non-ASCII characters, such as in quest or object names, into
        // '?'.
        byte[] binaryData = Encoding.ASCII.GetBytes (str);
        fileSystem.Write (fileName, binaryData);
    }
    #endregion
    

    #region Classes
	/// <summary>
	/// Collection of point of interest mappings, keyed by their target object
	/// </summary>
	public class PointOfInterestCollection : SerializableKeyedCollection <GameObject, PointOfInterestMappingInfo>
	{
		/// <summary>
		/// Makes the target object the key, so lookups by GameObject find the entry for that
		/// target.
		/// </summary>
		protected override GameObject GetKeyForItem (PointOfInterestMappingInfo info)
		{
			return info.targetObj;
		}
	}
    #endregion
}
