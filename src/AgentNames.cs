/*
 * Names eight agent kinds, numbered 0 to 7 in the order declared.
 */
using UnityEngine;

public enum AgentNames
{
    LAND_NORMAL,
    LAND_LARGE,
    FLYING_NORMAL,
    FLYING_LARGE,
    SHIP_NORMAL,
    SHIP_LARGE,
    WATER,
    PlayerShip,
}
