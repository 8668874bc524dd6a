/*
 * Addressable singleton asset listing every tavern tales encounter.
 */
using System.Collections.Generic;
using UnityEngine;

public class TavernTalesEncountersDatabase : AddressableSingletonScriptableObject<TavernTalesEncountersDatabase>
{
    public List<TavernTalesEncounterDataAsset> allEncounters;
}
