/*
 * Plays the feedback for a hit on a destructible. It spawns a VFX by prefab name, plays a sound at
 * the same position, and rumbles the controllers of the entity that caused the hit.
 */
using UnityEngine;

public class DestructibleEffectConfig : ScriptableObject
{
    public GameObject vfxPrefab;
    public GameObject destroyedVfxPrefab;

    public SoundData hitSfxData;
    public SoundData destroyedSfxData;

    public VibrationPresetReferences rumble;
    
    public void PlayEffects(Vector3 vfxPosition, GameEntity player, bool isDestroyed)
    {
        var prefab = vfxPrefab;
        // When destroyed, the destroyed prefab replaces the hit prefab only if one is set;
        // otherwise the hit prefab is used again.
        if (isDestroyed && destroyedVfxPrefab != null)
        {
            prefab = destroyedVfxPrefab;
        }
        
        if (prefab != null)
        {
            // Only the prefab's name is passed, so the factory has to find the effect by that
            // name.
            VFXFactory.CreateVFX(prefab.name, vfxPosition);
        }

        SoundData sfx = hitSfxData;
        if (isDestroyed && destroyedSfxData)
        {
            sfx = destroyedSfxData;
        }
        
        var audioContext = Contexts.sharedInstance.audio;
        audioContext.PlaySound(sfx, vfxPosition);
        
        //---------------------------------V Rumble Handling V---------------------------------
        var inputContext = Contexts.sharedInstance.input;
        if (player != null)
        {
            // A player ship with a player reference rumbles every listed player that has an id.
            // Any other entity with an id rumbles only its own controller.
            if (player.isPlayerShip && player.hasPlayerReference)
            {
                foreach (var alivePlayer in player.playerReference.players)
                {
                    if (alivePlayer.hasPlayerId)
                    {
                        inputContext.SetVibration(alivePlayer.playerId.value, rumble, ProjectStar.Haptics.Motor.BothMotor, -1);
                    }
                }
            }
            else if (player.hasPlayerId)
            {
                inputContext.SetVibration(player.playerId.value, rumble, ProjectStar.Haptics.Motor.BothMotor, -1);
            }
        }
       //---------------------------------^ Rumble Handling ^---------------------------------

    }
}
