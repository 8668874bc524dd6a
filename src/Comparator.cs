/*
 * Five comparison operators, ordered from MORE_THAN to LESS_THAN and valued 0 to 4.
 */
using UnityEngine;

public enum Comparator
{
    MORE_THAN,
    MORE_THAN_OR_EQUAL_TO,
    EQUAL_TO,
    LESS_THAN_OR_EQUAL_TO,
    LESS_THAN
}
