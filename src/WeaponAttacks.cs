/*
 * Serializable attack table for a weapon: a list of basic swings plus dash and special-ammo
 * swings, all SwingConfig entries carrying hitbox, charge, damage, element, event flags and extra
 * effects.
 */
using System;
using System.Collections.Generic;
using Gardaro;
using ProjectStar;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[Serializable]
public class WeaponAttacks
{
    public List<SwingConfig>    basicSwings;
    public SwingConfig          dashAttack;
    public SwingConfig          specialGunAmmoAttack;


    /// <summary>
    /// Requires basicSwings to be assigned.
    /// </summary>
    public int  basicSwingCount => basicSwings.Count;


    /// <summary>
    /// True when the code's integer value equals the number of basic swings, for example value 3
    /// with three swings.
    /// </summary>
    public bool IsLastSwing(SwingCode swingCode)                => (int)swingCode == basicSwingCount;



    [Serializable]
    public class SwingConfig
    {
        public bool overrideManaGain, rangedAttack, addDamageMultiplier;
        public bool overrideMagnetChargeDistance;
        public float newMagnetChargeDistance;
        public int newManaGain;

        [SerializeField] private float _dmgMultiplier;

        public HitboxConfig        hitbox;
        public ChargeConfig charge;

        /// <summary>
        /// Returns 1 unless addDamageMultiplier is set, so a stored value is ignored while the flag
        /// is off; the setter always stores.
        /// </summary>
        public float dmgMultiplier {
            get {
                if (!addDamageMultiplier) return 1;
                return _dmgMultiplier;
            }
            set => _dmgMultiplier = value;
        }
        public ElementalType elementalType;
        public CombatEventFlags eventFlags;

        [Header("Additional Effects")] 
        public     List<EffectConfigBase> effects;
        
        public SpawningEffectConfigBase rangedProjectileFirer;
        

        private bool meleeAttack => !rangedAttack;


        private bool HasDamageMultiplier => addDamageMultiplier;
    }
}
