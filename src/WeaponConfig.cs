/*
 * ScriptableObject asset describing a weapon: its type, attack stat, attack table, aim and magnet
 * distances, animator override and roll tween.
 */
using UnityEngine;
using System;
using Gardaro;

[System.Serializable]
public class WeaponConfig : ScriptableObject
{
    [Header("[ Weapon Type ]")]
    public WeaponType weaponType;

    public AttackStat attackStat;

    public WeaponAttacks attacks;

    [Header("[ Distance Thresholds ]")]
    public float autoAimDistance;
    public float magneticChargeDistance;
    [Range(45f, 360f), Obsolete, HideInInspector] public float autoAimAngle;



    [Header("[ Misc ]")]
    public AnimatorOverrideController animatorOverrideController;
    public SpeedTweenConfig roll;
    public bool useProjectileFirerSfxs;

    public int numOfSwings {
        get {
            // Gives 0 when no attack table is assigned, otherwise the basic swing count.
            return attacks == null ? 0 : attacks.basicSwingCount;
        }
    }

    /// <summary>
    /// Private shortcuts that delegate to WeaponTypeExtensions.
    /// </summary>
    private bool isRangedWeapon {
        get { return weaponType.IsRangedWeapon();}
    }

    private bool isMeleeWeapon {
        get { return weaponType.IsMeleeWeapon();}
    }
}
