/*
 * Swaps a player's active and inactive weapons. The command's processingStage tracks progress: 0
 * means nothing done yet, 1 means feedback was played while an animation locked the player, and 2
 * means finished. A swap is cancelled by an interact hold conflict, a mismatched button state, no
 * inactive weapon or a blocking player state. While attacking, rolling or flinching under
 * CannotMove, only the feedback plays, once, and the swap waits. Otherwise the swap happens and
 * any feedback not yet played plays. Cleanup removes finished commands, or every command while
 * swapping is blocked.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;

public class ProcessSwapWeaponCommand : IExecuteSystem, ICleanupSystem
{
    private GameContext context;
    private IGroup<GameEntity> entities;
    /// <summary>
    /// Reused list that Cleanup fills from the group, so components can be removed without changing
    /// the group while it is being walked.
    /// </summary>
    List<GameEntity> buffer = new List<GameEntity>(4);

    public ProcessSwapWeaponCommand(Contexts contexts)
    {
        context = contexts.game;
        entities = context.GetGroup(GameMatcher.SwapWeaponCommand);
    }

    public void Execute()
    {
        foreach (var g in entities)
        {
            var command = g.swapWeaponCommand;
            var equippedItems = g.equippedItems.value;
            bool triggerStationaryAnimation = true;

            // Blocked commands are skipped here and then removed by Cleanup, so a swap requested
            // while blocked never takes effect.
            if (context.isSwapWeaponBlocked)
                continue;

            if (HasInputInteractHeldConflict(g, out var completionParam))
                command.processingStage = 2;
            else if (completionParam == -1 && g.swapWeaponCommand.inputActionEventData.eventType == Rewired.InputActionEventType.ButtonJustReleased)
                command.processingStage = 2;
            else if (completionParam >= 0 && g.swapWeaponCommand.inputActionEventData.eventType == Rewired.InputActionEventType.ButtonUnpressed)
                command.processingStage = 2;
            else if (!equippedItems.GetInactiveWeapon(out var inactiveWeapon))
                command.processingStage = 2;
            else if (g.isInactive || g.hasAttachableFloat || g.isinWater || g.isPlayerSleeping)
                command.processingStage = 2;
            else if (g.isAttacking || g.isRolling || g.isPlayerFlinching)
            {
                if (g.animationFlags.value.HasFlag(AnimationFlags.CannotMove))
                {
                    // Stage 1 means the feedback already played, so later frames only wait for the
                    // lock to lift.
                    if (command.processingStage >= 1)
                        continue;

                    AddressableSingletonScriptableObject<GameConfig>.Instance.player.weaponSwapTint.CastTint(g);

                    //Vfx
                    Vector3 spawnPosition = Vector3.zero;
                    VFXSpawnPosition spawnPoint = VFXSpawnPosition.ObjectOrigin;

                    if (AddressableSingletonScriptableObject<GameConfig>.Instance.player.weaponSwapVfx.VFXSpawnPoint == VFXSpawnPosition.VFXSpawnPoint)
                    {
                        spawnPosition = g.vFXSpawnpoint.value.position;
                        spawnPoint = VFXSpawnPosition.VFXSpawnPoint;
                    }
                    else if (AddressableSingletonScriptableObject<GameConfig>.Instance.player.weaponSwapVfx.VFXSpawnPoint == VFXSpawnPosition.SpriteMain)
                    {
                        if (g.transform.value.gameObject.GetComponentInChildren<ArtPrefabReference>() != null)
                            spawnPoint = VFXSpawnPosition.SpriteMain;
                    }
                    AddressableSingletonScriptableObject<GameConfig>.Instance.player.weaponSwapVfx.Spawn(spawnPosition, g, spawnPoint);

                    //Audio
                    Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.weaponSwap);

                    //Vibration
                    Contexts.sharedInstance.input.SetVibration(g.playerId.value, VibrationPresetReferences.Light, ProjectStar.Haptics.Motor.BothMotor, -1);

                    command.processingStage = 1;

                    // Only when rolling, charge-attacking or flinching does the later swap skip
                    // its stationary animation.
                    if (!g.isRolling && !g.isChargeAttacking && !g.isPlayerFlinching)
                        continue;

                    command.playAnimation = false;
                    continue;
                }
            }

            // Each of these conditions turns off the stationary animation passed to SwapWeapon.
            if (g.hasTransitioning)
                triggerStationaryAnimation = false;

            if (g.isPlayerFlinching)
                triggerStationaryAnimation = false;

            if (!command.playAnimation)
                triggerStationaryAnimation = false;

            // Cancelled commands arrive here with stage 2 from the checks above, so they skip both
            // the swap and the feedback.
            if (command.processingStage < 2)
                equippedItems.SwapWeapon(g, triggerStationaryAnimation);


            // Feedback plays here only if it was not already played while waiting at stage 1.
            if (command.processingStage < 1)
            {
                AddressableSingletonScriptableObject<GameConfig>.Instance.player.weaponSwapTint.CastTint(g);

                //VFX
                Vector3 spawnPosition = Vector3.zero;
                VFXSpawnPosition spawnPoint = VFXSpawnPosition.ObjectOrigin;

                if (AddressableSingletonScriptableObject<GameConfig>.Instance.player.weaponSwapVfx.VFXSpawnPoint == VFXSpawnPosition.VFXSpawnPoint)
                {
                    spawnPoint = VFXSpawnPosition.VFXSpawnPoint;
                    spawnPosition = g.vFXSpawnpoint.value.position;
                }
                else if (AddressableSingletonScriptableObject<GameConfig>.Instance.player.weaponSwapVfx.VFXSpawnPoint == VFXSpawnPosition.SpriteMain)
                {
                    if (g.transform.value.gameObject.GetComponentInChildren<ArtPrefabReference>() != null)
                        spawnPoint = VFXSpawnPosition.SpriteMain;
                }
                AddressableSingletonScriptableObject<GameConfig>.Instance.player.weaponSwapVfx.Spawn(spawnPosition, g, spawnPoint);

                //Audio
                Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.weaponSwap);

                //Vibration
                Contexts.sharedInstance.input.SetVibration(g.playerId.value, VibrationPresetReferences.Light, ProjectStar.Haptics.Motor.BothMotor, -1);
            }

            // Every command that gets this far is marked finished, so Cleanup removes it this
            // frame.
            command.processingStage = 2;
        }
    }

    public void Cleanup()
    {
        if (entities.count == 0)
            return;

        entities.GetEntities(buffer);

        for (int i = buffer.Count - 1; i >= 0; i--)
        {
            var entity = buffer[i];

            // While swapping is blocked, commands are removed whatever their stage.
            if (entity.swapWeaponCommand.processingStage >= 2 || context.isSwapWeaponBlocked)
                entity.RemoveSwapWeaponCommand();
        }
    }

    /// <summary>
    /// Scans every interact-update entity with the same player id. Returns true as soon as one's
    /// completion reaches 0.2; otherwise completionParam ends as the last match's completion, or -1
    /// when none matched.
    /// </summary>
    private bool HasInputInteractHeldConflict(GameEntity playerEntity, out float completionParam)
    {
        completionParam = -1;
        var interactUpdateGroup = Contexts.sharedInstance.game.GetGroup(GameMatcher.InteractCommandUpdate);

        foreach (var interactUpdateEntity in interactUpdateGroup)
        {
            if (interactUpdateEntity.playerId.value != playerEntity.playerId.value)
                continue;

            completionParam = interactUpdateEntity.interactCommandUpdate.completionParam;
            if (completionParam >= 0.2f)
                return true;
        }

        return false;
    }
}
