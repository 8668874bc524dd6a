/*
 * Rumbles game controllers for combat hits that involve players. For each combat log with a source
 * and target, unless the event has NO_HIT_RUMBLE, it vibrates the player character involved or
 * every player in the player ship. Source and target are checked separately, so one hit can rumble
 * more than one controller. Destructible hit events always use the strong preset and only check
 * the target side. Every call goes through one helper, which lets the attack's own rumble replace
 * the preset.
 */
using Entitas;
using ProjectStar.Haptics;
using Rewired;

public class CombatHitRumbleHandler : IExecuteSystem
{
    private CombatContext context;
    private InputContext inputContext;
    private IGroup<CombatEntity> entities;
    private IGroup<CombatEntity> destructibles;

    public CombatHitRumbleHandler(Contexts contexts)
    {
        context = contexts.combat;
        inputContext = contexts.input;
        entities = context.GetGroup(
            CombatMatcher.AllOf(CombatMatcher.Source,
                CombatMatcher.Target,
                CombatMatcher.CombatLog));
        destructibles = context.GetGroup(
            CombatMatcher.AllOf(CombatMatcher.DestructibleHitEvent,
            CombatMatcher.AttackEventInfo));
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            var target = e.target.value;
            var source = e.source.value;
            var combatLog = e.combatLog.value;

            if (combatLog.combatEventInfo.attackInfo.eventFlags.HasFlag(CombatEventFlags.NO_HIT_RUMBLE))
            {
                continue;
            }
            // Killing blows get the strong preset, and all other hits get medium; the same preset
            // is used for both the target side and the source side.
            VibrationPresetReferences preset = target.isKilled ? VibrationPresetReferences.Strong : VibrationPresetReferences.Medium;
            if (target.isPlayerCharacter)
            {
                SetVibrationToPlayer(target.playerId.value, combatLog.combatEventInfo.attackInfo, preset);
            }
            else if (target.isPlayerShip)
            {
                // When the player ship is hit, every player on it gets the rumble. The list is
                // read from the ship entity in the shared game context, not from the target.
                var players = Contexts.sharedInstance.game.playerShipEntity.playerReference.players;
                foreach (var player in players)
                {
                    SetVibrationToPlayer(player.playerId.value, combatLog.combatEventInfo.attackInfo, preset);
                }
            }
            // This is checked independently of the target branch, so a player hitting another
            // player rumbles both controllers.
            if (source.isPlayerCharacter)
            {
                SetVibrationToPlayer(source.playerId.value, combatLog.combatEventInfo.attackInfo, preset);
            }
            else if (source.isPlayerShip)
            {
                var players = Contexts.sharedInstance.game.playerShipEntity.playerReference.players;
                foreach (var player in players)
                {
                    SetVibrationToPlayer(player.playerId.value, combatLog.combatEventInfo.attackInfo, preset);
                }
            }
        }

        foreach (var e in destructibles)
        {
            var target = e.target.value;
            var attackLog = e.attackEventInfo.value;
            var attackInfo = attackLog.attackInfo;
            VibrationPresetReferences preset = VibrationPresetReferences.Strong;
            if (target.isPlayerCharacter)
            {
                SetVibrationToPlayer(target.playerId.value, attackInfo, preset);
            }
            else if (target.isPlayerShip)
            {
                var players = Contexts.sharedInstance.game.playerShipEntity.playerReference.players;
                foreach (var player in players)
                {
                    SetVibrationToPlayer(player.playerId.value, attackInfo, preset);
                }
            }
        }
    }

    /// <summary>
    /// Uses the attack's newRumble instead of the preset when overrideHitRumble is set. Both motors
    /// vibrate either way.
    /// </summary>
    private void SetVibrationToPlayer(int playerId, AttackInfo log, VibrationPresetReferences preset)
    {
        if (log.overrideHitRumble)
        {
            inputContext.SetVibration(playerId, log.newRumble, Motor.BothMotor);
        }
        else
        {
            inputContext.SetVibration(playerId, preset, Motor.BothMotor);
        }
    }
}
