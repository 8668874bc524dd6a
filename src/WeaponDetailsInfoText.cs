/*
 * Details text for one weapon type, with its term string.
 */
using UnityEngine;

[System.Serializable]
public class WeaponDetailsInfoText
{
    public WeaponType weaponType;
    [TextArea]
    public string weaponDetails;

    public string weaponDetailsTerm;
}
