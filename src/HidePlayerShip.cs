/*
 * Hides the player ship. It plays the despawn animation and hide sound, hides ship UI, the revive
 * beacons of ship entities, the ship's revive bar and its kill particles, and turns off shadow and
 * reflection for players inside the ship. ShowPlayerShip reverses each of these steps. When there
 * is no ship entity the action finishes without doing anything.
 */
using HutongGames.PlayMaker;
using Entitas.Unity;
using Gardaro;
using ProjectStar;
using UnityEngine;

[ActionCategory("Custom - Ship")]
public class HidePlayerShip : FsmStateAction
{
    public override void OnEnter()
    {
        var playerShip = Contexts.sharedInstance.game.playerShipEntity;
        if (playerShip == null)
        {
            Finish();
            return;
        }

        var numPlayers = SingletonMonoBehaviour<ControllerManager>.Instance.playerNum;
        // Nothing is changed when the ship's player reference count equals the controller
        // manager's player count.
        if (playerShip.playerReference.players.Count == numPlayers)
        {
            Finish();
            return;
        }

        // Spawn is reset before Despawn is set, so a pending spawn trigger cannot play after the
        // hide.
        playerShip.animator.value.ResetTrigger(AnimatorHash.Spawn);
        playerShip.animator.value.SetTrigger(AnimatorHash.Despawn);

        GameplayHelper.ForceHideAllPlayerShipUI();

        var shipHideAudioConfig = AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.shipHide;
        var shipShowPosition = playerShip.transform.value.position;
        Contexts.sharedInstance.audio.PlaySound(shipHideAudioConfig, shipShowPosition, float.PositiveInfinity);

        var revivableShipEntities = Contexts.sharedInstance.game.GetGroup(GameMatcher.ReviveBeacon);
        foreach (var e in revivableShipEntities)
        {
            if (e.reviveBeacon.revivableEntity.isShip)
            {
                if (e.transform.value.TryGetComponent(out ReviveBeaconBehaviour reviveBeacon))
                {
                    reviveBeacon.ToggleVisibility(false);
                }
            }
        }

        foreach (var e in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.ReviveBar))
        {
            var entityID = e.gameEntityId.value;
            // Only the revive bar whose game entity id matches the ship's id is hidden.
            if (playerShip.id.value == entityID)
            {
                e.reviveBar.healthBarView.Hide();
            }
        }


        if (playerShip.transform.value.TryGetComponent(out PlayerShipBehaviour playerShipBhv))
        {
            playerShipBhv.ToggleKillParticlesVisibility(false);
        }
        
        // Player shadow and shadow reflection
        var playerUnsafeEntities = Contexts.sharedInstance.game
            .GetGroup(GameMatcher.AllOf(GameMatcher.PlayerId, GameMatcher.InShip));
        // Only entities that have both a player id and the in-ship component are matched here.
        foreach (var e in playerUnsafeEntities)
        {
            if (e.transform.value.TryGetComponent(out ProjectStar.PlayerBehaviour playerBhv))
            {
                playerBhv.ToggleCatShadowAndReflection(false);
            }
        }

        Finish();
    }
}
