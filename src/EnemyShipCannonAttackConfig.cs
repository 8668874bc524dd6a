/*
 * Extends the ship cannon attack config with a tell effect prefab for enemy ships.
 */
using UnityEngine;

public class EnemyShipCannonAttackConfig : ShipCannonAttackConfig
{
    public GameObject ShipFireTell;
}
