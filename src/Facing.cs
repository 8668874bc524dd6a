/*
 * Five facing choices: RANDOM first as the default, then four front and back diagonals.
 */
using UnityEngine;

public enum Facing
{
    RANDOM,
    FRONTLEFT,
    FRONTRIGHT,
    BACKLEFT,
    BACKRIGHT
}
