/*
 * Shows the player ship again, reversing HidePlayerShip. It plays the spawn animation and show
 * sound, and shows the ship's revive beacons, its revive bar, its kill particles when the ship is
 * killed, and the shadow and reflection of players inside the ship. Unlike the hide action it has
 * no player-count check, and at the end it shows the ship-disembark prompt when the ship is not
 * empty. When there is no ship entity it finishes at once.
 */
using HutongGames.PlayMaker;
using Entitas.Unity;
using Gardaro;
using ProjectStar;
using UnityEngine;

[ActionCategory("Custom - Ship")]
public class ShowPlayerShip : FsmStateAction
{
    public override void OnEnter()
    {
        var playerShip = Contexts.sharedInstance.game.playerShipEntity;
        if (playerShip == null)
        {
            Finish();
            return;
        }

        // Despawn is reset before Spawn is set, so a pending hide trigger cannot play after the
        // show.
        playerShip.animator.value.ResetTrigger(AnimatorHash.Despawn);
        playerShip.animator.value.SetTrigger(AnimatorHash.Spawn);

        var shipShowAudioConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.shipShow;
        var shipShowPosition = playerShip.transform.value.position;
        Contexts.sharedInstance.audio.PlaySound(shipShowAudioConfig, shipShowPosition, float.PositiveInfinity);

        var revivableShipEntities = Contexts.sharedInstance.game.GetGroup(GameMatcher.ReviveBeacon);
        foreach (var e in revivableShipEntities)
        {
            if (e.reviveBeacon.revivableEntity.isShip)
            {
                if (e.transform.value.TryGetComponent(out ReviveBeaconBehaviour reviveBeacon))
                {
                    reviveBeacon.ToggleVisibility(true);
                }
            }
        }

        foreach (var e in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.ReviveBar))
        {
            // Only the revive bar whose game entity id matches the ship's id is shown.
            var entityID = e.gameEntityId.value;
            if (playerShip.id.value == entityID)
            {
                e.reviveBar.healthBarView.Show();
            }
        }
        // Kill particles are shown only for a killed ship, while the hide action hides them in
        // every case.
        if (playerShip.isKilled)
        {
            if (playerShip.transform.value.TryGetComponent(out PlayerShipBehaviour playerShipBhv))
            {
                playerShipBhv.ToggleKillParticlesVisibility(true);
            }   
        }

        // Player shadow and shadow reflection
        var playerUnsafeEntities = Contexts.sharedInstance.game
            .GetGroup(GameMatcher.AllOf(GameMatcher.PlayerId, GameMatcher.InShip));
        foreach (var e in playerUnsafeEntities)
        {
            if (e.transform.value.TryGetComponent(out ProjectStar.PlayerBehaviour playerBhv))
            {
                playerBhv.ToggleCatShadowAndReflection(true);
            }
        }

        // The disembark prompt is shown only when the ship is not empty.
        if (!GameplayHelper.IsPlayerShipEmpty())
        {
            Contexts.sharedInstance.gUI.playerPromptHUD.value.ShowPlayerPrompt(
                PlayerPromptHUD.PlayerPromptType.ShipDisembark, 0);
        }
        Finish();
    }
}
