/*
 * Tracks completed tavern wanted posters for the current save slot as a set of poster data
 * entries, reached through currSaveFileInstance. The GUID overloads look the poster up in the
 * poster database and then defer to the data overloads. Membership follows the default equality of
 * the poster type, and adding or clearing raises no events.
 */
using System;
using System.Collections.Generic;
using Gardaro;

[Serializable]
public class SaveGameTavernWantedPosterData
{
    public static SaveGameTavernWantedPosterData currSaveFileInstance {
        get {
            return SaveGameManager.Instance.currSaveSlot?.savedWantedPosterData;
        }
    }
    
    // FIELDS
    HashSet<TavernWantedPosterData> completedPosters = new HashSet<TavernWantedPosterData>();

    // PUBLIC METHODS
    public void AddPoster(TavernWantedPosterData data)
    {
        // Already added
        if (completedPosters.Contains(data))
        {
            // Repeat adds end here, so each poster is stored at most once.
            return;
        }

        // A null entry is ignored and never stored, so a GUID lookup that yields null leaves the
        // set unchanged.
        if(data == null)
        {
            return;
        }

        completedPosters.Add(data);
    }
    public void AddPoster(string guid)
    {
        var newKey = AddressableSingletonScriptableObject<TavernWantedPosterDatabase>.Instance.GetEntry(guid);
        AddPoster(newKey);
    }

    public bool ContainsPoster(TavernWantedPosterData data)
    {
        return completedPosters.Contains(data);
    }
    public bool ContainsPoster(string guid)
    {
        var newKey = AddressableSingletonScriptableObject<TavernWantedPosterDatabase>.Instance.GetEntry(guid);
        return ContainsPoster(newKey);
    }

    public void Clear()
    {
        completedPosters.Clear();
    }
}
