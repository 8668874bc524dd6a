/*
 * Holds the tuning values for one ship. These cover movement, turning, tilting, cannon aim and
 * rotation, knockback, height and UI offset, and camera effects for entering and leaving. It also
 * holds the basic attack and starting spells, ammo capacity and cooldowns, and gameplay thresholds
 * such as eject health, revive decay and low-health warning. Reset fills the movement, turn, tilt
 * and cannon fields with defaults. CappedTurnSpeed exposes the turn limit only when capping is
 * switched on.
 */
using ProjectStar;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShipConfig : ScriptableObject
{
   #region Ship Confgis
  
    [Header("[ Ship Configs ]")]

    public float shipMaxMoveSpeed; 
    public float shipAcceleration;
    public float shipDeceleration; 
    public GameObject onBoostParticles;
    
    /// <summary>
    /// NonSerialized, so this flag is never saved with the asset and starts false on each load.
    /// </summary>
    [NonSerialized]
    public bool AdvancedSettings;
    // Turning 
    public float shipTurnSpeedMax;
    public float shipTurnAcceleration; 
    public float shipTurnDeceleration;
    public float shipTurnSlowAngleThreshold; 
    public float shipTurnSlowSpeedMultiplier; 

    /// <summary>
    /// When capping is off this returns positive infinity, so no finite turn speed ever exceeds it.
    /// When capping is on it returns the serialized cappedTurnSpeed, which defaults to 200.
    /// </summary>
    public float CappedTurnSpeed => capShipTurnSpeed ? cappedTurnSpeed : float.PositiveInfinity;
    [SerializeField]
    float cappedTurnSpeed = 200;
    public bool capShipTurnSpeed;

    // Tilting
    public float shipTiltAcceleration; 
    public float shipTiltDeceleration; 
    public float shipTiltDecelerationCenter; 
    public float shipTiltAngleMax; 
    public float shipTiltSlowAngleMultiplier; 
    public float shipTiltMinAngle; 
    public float shipTiltMinAngleDelta; 
    public bool shipTiltDirectionInversed; 
    // Cannon
    public float shipCannonAutoAimMaxDistance; 
    public float shipCannonRotationSpeed; 
    /// <summary>
    /// Limited to 0 through 360 in the inspector, and defaults to the full 360.
    /// </summary>
    [Range(0, 360)]
    public float shipCannonAngleLimit = 360;

    /// <summary>
    /// Kept between 0 and 1 in the inspector, and Reset sets it to 0.5.
    /// </summary>
    [Range(0.0f, 1f)]
    public float shipKnockbackPenaltySpeedMultiplier;


    public float shipHeight;
    public Vector3 shipAttachAmmoUIOffset;

    public GenericCamFocus enterShipCamEffect;
    public ShipExitCamEffect exitShipCamEffect;

    /// <summary>
    /// Unity calls Reset in the editor when the asset's values are reset. The deceleration defaults
    /// are stored as negative rates (-4, -180, -720, -400), while the accelerations are positive.
    /// </summary>
    void Reset() {
        //// Movement
        shipMaxMoveSpeed = 3.0f;
        shipAcceleration = 3.0f;
        shipDeceleration = -4.0f;

        //// Turning
        shipTurnSpeedMax = 30.0f;  
        shipTurnAcceleration = 120.0f; 
        shipTurnDeceleration = -180.0f;
        shipTurnSlowAngleThreshold = 20.0f;
        shipTurnSlowSpeedMultiplier = 1.0f;

        //// Tilt
        shipTiltAcceleration = 240.0f;
        shipTiltDeceleration = -720.0f;
        shipTiltDecelerationCenter = -400f; 
        shipTiltAngleMax = 20.0f;
        shipTiltSlowAngleMultiplier = 0.2f;
        shipTiltMinAngle = 2.0f;
        shipTiltMinAngleDelta = 0.2f;
        shipTiltDirectionInversed = true;

        //// Cannon
        shipCannonAutoAimMaxDistance = 9.0f;
        shipCannonRotationSpeed = 120.0f;
        shipKnockbackPenaltySpeedMultiplier = 0.5f;
    }

    #endregion


    public ShipSpellConfig basicShipAttack;
    /// <summary>
    /// Created with four empty slots.
    /// </summary>
    public ShipSpellConfig[] startingShipSpells = new ShipSpellConfig[4];

    public int specialAmmoCapcity;
    /// <summary>
    /// Defaults to 100 unless the asset overrides it.
    /// </summary>
    public int defaultCannonAttackAmmoGain = 100;
    public float regularAmmoCooldown;
    public float specialAmmoCooldown;

    #region GAMEPLAY CONFIGS

    [Tooltip("parameter of player's existing health when ejected from a dead ship, 1.0 means player take full dmg")]
    public float shipDeathEjectPlayerHealthFactor = 0.5f;

    [Tooltip("how long to briefly show UI when ship is boarded etc")]
    public float shipUIShowBriefDuration = 0.5f;
    public float shipUIGenericFadeDuration = 0.5f;

    [Tooltip("when player ship is in process of reviving and taking dmg, how much decay on revive progress")]
    public float playerShipTakeDmgReviveDecayAmt = 0.5f;

    [Tooltip("if player ship health is below this normalized threshold, warning visuals will be shown")]
    [Range(0, 1)]
    public float playerShipHealthWarningLevelThreshold = 0.25f;

    [Tooltip("similar to how trinket levels unlock")]
    public List<int> shipBlueprintSlotsThreshold = new List<int>();
    #endregion


}
