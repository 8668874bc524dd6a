/*
 * Entry table of UnitConfig assets, plus a map from each UnitConfig to one KeyData.
 */
using System;
using ProjectStar;
using UnityEngine;

public class EnemyDatabase : DatabaseBase<EnemyDatabase, UnitConfig>
{
    [Serializable]
    public class EnemyDefeatedKeyDictionary : UnitySerializedDictionary<UnitConfig, KeyData> { }
    public EnemyDefeatedKeyDictionary enemyDefeatedKeyDict;
}
