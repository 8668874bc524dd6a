/*
 * Shows, hides and places the invisible wall object in response to input-stack changes and ship
 * entry events. The wall entity and its InvisibleWall script are looked up lazily from the game
 * context. When input goes from World to UI, both players' move speed is zeroed and a one-second
 * countdown starts that deactivates the wall. When input goes from UI to World, the countdown is
 * cancelled, the wall is reactivated and every side is checked against both players. Ship entry
 * events run the four side checks around each target's position with depth 3 and an extra true
 * argument.
 */
using Entitas;
using Entitas.Unity;
using UnityEngine;

public class InvisibleWallHandler : IExecuteSystem {

    public static float playerZSize = 0.195f;
    public static float shipZSize = 0.53f;

    IGroup<InputEntity> inputEntities;
    IGroup<GameEntity> shipEnterEntities;

    GameEntity wallEntity;
    InvisibleWall wallScript;

    /// <summary>
    /// disable and deltaTime form the hide countdown. While disable is set, deltaTime gathers frame
    /// time, and the wall object is deactivated once the total reaches one second, about 60 frames
    /// at 60 fps.
    /// </summary>
    bool disable;
    float deltaTime;

    public InvisibleWallHandler(Contexts contexts) {
        inputEntities = contexts.input.GetGroup(InputMatcher.InputStackUpdatedEvent);
        shipEnterEntities = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.ShipEnterEvent, GameMatcher.Target));
    }

    public void Execute() {
        // disable is only set later in an Execute that has already fetched wallEntity, so the
        // entity is present when the countdown ends.
        if (disable) {
            deltaTime += Time.deltaTime;
            if (deltaTime >= 1f) {
                disable = false;
                deltaTime = 0f;
                wallEntity.transform.value.gameObject.SetActive(false);
            }
        }
        if (wallEntity == null) {
            // The `as` cast gives null when the link holds no GameEntity, in which case the lookup
            // runs again next frame.
            wallEntity = Contexts.sharedInstance.game.invisibleWall.value.GetEntityLink().entity as GameEntity;
            wallScript = Contexts.sharedInstance.game.invisibleWall.value.GetComponent<InvisibleWall>();
        }

        foreach (GameEntity entity in shipEnterEntities) {
            Vector3 pos = entity.target.value.transform.value.position;

            InvisibleWallHelper.CheckTop(wallScript, pos, 3f, true);
            InvisibleWallHelper.CheckLeft(wallScript, pos, 3f, true);
            InvisibleWallHelper.CheckRight(wallScript, pos, 3f, true);
            InvisibleWallHelper.CheckBottom(wallScript, pos, 3f, true);
        }

        foreach (var entity in inputEntities) {
            var currState = entity.inputStackUpdatedEvent.curr;
            var prevState = entity.inputStackUpdatedEvent.prev;
            // Players are fetched by ids 0 and 1. If player two is missing or has no transform,
            // the whole Execute ends and any remaining input events in the group are not handled
            // this frame.
            GameEntity p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            GameEntity p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
            if (p2 == null || p2.hasTransform == false) return;

            // Entering UI stops both players and starts the hide countdown. The continue skips the
            // UI-to-World test for this event.
            if (currState == InputState.UI && prevState == InputState.World) {
                p1.moveSpeed.value = 0f;
                if (p2 != null)
                    p2.moveSpeed.value = 0f;
                disable = true;
                continue;
            }
            if (prevState == InputState.UI && currState == InputState.World) {
                // Cancels a pending hide, so the wall stays up when input returns to World within
                // one second of leaving it.
                if (disable) {
                    disable = false;
                    deltaTime = 0f;
                }
                ResizeWall(p1, p2);
                continue;
            }
        }
    }

    private void ResizeWall(GameEntity P1, GameEntity P2) {
        wallEntity.transform.value.gameObject.SetActive(true);

        Vector3 pos1 = P1.transform.value.position;
        Vector3 pos2 = P2.transform.value.position;

        float z1, z2;

        // Depth argument for each player: 1.5 on foot and 3 in the ship. Each side is checked once
        // per player, so the wall accounts for both players.
        if (P1.isInShip == false) {
            z1 = 1.5f;
        }
        else {
            z1 = 3f;
        }

        if (P2.isInShip == false) {
            z2 = 1.5f;
        }
        else {
            z2 = 3f;
        }

        InvisibleWallHelper.CheckTop(wallScript, pos1, z1);
        InvisibleWallHelper.CheckTop(wallScript, pos2, z2);
        InvisibleWallHelper.CheckLeft(wallScript, pos1, z1);
        InvisibleWallHelper.CheckLeft(wallScript, pos2, z2);
        InvisibleWallHelper.CheckRight(wallScript, pos1, z1);
        InvisibleWallHelper.CheckRight(wallScript, pos2, z2);
        InvisibleWallHelper.CheckBottom(wallScript, pos1, z1);
        InvisibleWallHelper.CheckBottom(wallScript, pos2, z2);
    }
}
