/*
 * Serializable pair of a string value and a spawn count.
 */
using System;

[Serializable]
public class EnemyData
{
    public string value;
    public int spawnNum;
}
