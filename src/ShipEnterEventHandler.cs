/*
 * Handles requests for a player (Source) to board a ship (Target). It tweens the player onto the
 * ship and fades the player's sprites out, while the player is marked inactive and Transitioning.
 * When the move tween finishes, OnAnimComplete attaches the player to the ship, adds them as a
 * passenger and wakes the ship; it can also request a scene change into the ship interior.
 * Transitioning blocks further enter events for that player until boarding completes, and Cleanup
 * destroys every event still in the group at the end of the frame.
 */
using DG.Tweening;
using Entitas;
using ProjectStar;
using ProjectStar.Haptics;
using UnityEngine;
using Entitas.Unity;

public class ShipEnterEventHandler : IExecuteSystem, ICleanupSystem
{
    GameContext context;
    ViewContext viewContext;
    IGroup<GameEntity> entities;
    GameConfig gameConfig;

    public ShipEnterEventHandler(Contexts contexts)
    {
        context = contexts.game;
        viewContext = contexts.view;
        entities = context.GetGroup(GameMatcher.AllOf(
            GameMatcher.ShipEnterEvent, GameMatcher.Source, GameMatcher.Target));
        gameConfig = AddressableSingletonScriptableObject<GameConfig>.Instance;
    }

    public void Execute()
    {
        foreach (var e in entities)
        {
            GameEntity player = e.source.value;
            GameEntity ship = e.target.value;

            // Transitioning is only removed in OnAnimComplete, so any repeat events that arrive
            // during the boarding tween are discarded here.
            if (player.hasTransitioning) //player already in process of entering ship
            {
                e.isDestroyed = true;
                continue;
            }

            player.animator.value.SetTrigger(AnimatorHash.EnteringShip);

            SpriteRendererTinter tinter = player.rendererTinter.value as SpriteRendererTinter;

            Sequence seq = DOTween.Sequence();
            Tweener tween = player.transform.value
                .DOMove(ship.transform.value.position, AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipEnterTweenDuration)
                .SetEase(AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipEnterTweenEase)
                .OnComplete(() => OnAnimComplete(player, ship));
            seq.Append(tween);

            foreach (SpriteRenderer renderer in tinter.renderers)
            {
                // Each fade starts at 30% of the move duration and lasts the remaining 70%, so it
                // ends together with the move. With a 1 second move, the fade runs from 0.3 to 1.0
                // seconds. SetOptions(true) restricts the colour tween to alpha only.
                seq.Insert(AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipEnterTweenDuration * 0.3f,
                    renderer.DOColor(Color.clear, AddressableSingletonScriptableObject<GameConfig>.Instance.player.shipEnterTweenDuration * 0.7f).SetOptions(true));
            }
            //add callback to set all the renderers' alpha back to 1 after tween end

            seq.OnComplete(()=> {
                foreach (SpriteRenderer renderer in tinter.renderers)
                {
                    renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, 1f);
                }
            });

            // Inactive and Transitioning stay set until OnAnimComplete runs at the end of the move
            // tween.
            player.isInactive = true;
            player.AddTransitioning(ship.transform.value.position, TransitionType.ENTERSHIP);
            player.isMoving = false;
            player.isinWater = false;   //Camera zoom should work based on the player boarding the ship

            SetPlayerFacingDirection(player, ship.transform.value.position);


            if (player.hasAttachableFloat)
            {
                // The float is only released when its GameObject still has an entity link, but the
                // component is removed in either case.
                if (player.attachableFloat.attachableFloat != null && player.attachableFloat.attachableFloat.GetEntityLink() != null)
                {
                    GameEntity floatEntity = player.attachableFloat.attachableFloat.GetEntityLink().entity as GameEntity;
                    floatEntity.animator.value.SetTrigger(AnimatorHash.FloatIsStopped);
                    player.attachableFloat.attachableFloat.transform.SetParent(null);
                }

                player.RemoveAttachableFloat();
            }

            Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.shipEmbark);
        }
    }

    private void OnAnimComplete(GameEntity player, GameEntity ship)
    {
        player.isInShip = true;
        // A zero offset pins the player to the ship's origin.
        player.AddPositionAttach(ship.transform.value, Vector3.zero);
        player.ReplaceShipReference(ship);
        if (player.hasTransitioning)
        {
            player.RemoveTransitioning();
        }
        // The enter trigger fires only when the ship's animator is not already transitioning.
        if (!ship.animator.value.GetBool(AnimatorHash.IsTransitioning))
        {
            ship.animator.value.SetTrigger(AnimatorHash.EnteringShip);
        }
        ship.isInactive = false;

        ship.lootMagnet.value.enabled = true;
        player.moveSpeed.value = 0f;
        ship.playerReference.players.Add(player);
        Contexts.sharedInstance.game.CreateEntity().AddShipPassengerUpdatedEvent(ship);

        // Only the first passenger becomes the ship's player id owner and switches the music.
        if (ship.playerReference.players.Count == 1)
        {
            ship.ReplacePlayerIdReference(player.playerId.value);
            Contexts.sharedInstance.audio.SwapCurrentAudio(AudioType.Music);
        }

        // Camera System
        CameraHelper.PlayShipEnterCameraEffect();

        //check for change scene flag
        if (Contexts.sharedInstance.game.isShipInteriorEnterEvent)
        {
            // The scene change goes from the ship's own portal to its interior portal, using the
            // scene data that each portal reports.
            PlayerShipBehaviour shipBeh = ship.transform.value.GetComponent<PlayerShipBehaviour>();

            ChangeSceneInfo changeSceneInfo = new ChangeSceneInfo();

            changeSceneInfo.currPortal = shipBeh.ShipPortal;
            changeSceneInfo.targetPortal = shipBeh.ShipInteriorPortal;
            changeSceneInfo.currSceneData = shipBeh.ShipPortal.GetSceneData();
            changeSceneInfo.targetSceneData = shipBeh.ShipInteriorPortal.GetSceneData();


            Contexts.sharedInstance.framework.ReplaceChangeSceneCommand(changeSceneInfo);
        }

        Contexts.sharedInstance.gUI.playerPromptHUD.value.ShowPlayerPrompt(PlayerPromptHUD.PlayerPromptType.ShipDisembark);

        InvisibleWall invWall = Contexts.sharedInstance.game.invisibleWall.value.
          GetComponent<InvisibleWall>();

        if (invWall != null)
        {
            invWall.EnableWallColliderForShip(true);
        }

        // A ship that is already killed when boarding ends immediately queues an exit event for
        // this player.
        if (ship.isKilled)
        {
            Contexts.sharedInstance.game.CreateShipExitEvent(player, ship);
        }

        Contexts.sharedInstance.input.SetVibration(player.playerId.value, VibrationPresetReferences.Medium);
    }

    private void SetPlayerFacingDirection(GameEntity player, Vector3 shipPos)
    {
        // The facing vector is flattened but not normalized, so its length equals the horizontal
        // distance to the ship.
        Vector3 dir = shipPos - player.transform.value.position;
        dir.y = 0;
        player.facing.value = dir;
    }

    public void Cleanup()
    {
        // Destroys every event still in the group, including those already flagged in Execute.
        foreach (var e in entities)
        {
            e.isDestroyed = true;
        }
    }
}
