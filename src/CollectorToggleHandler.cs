/*
 * On frames where an InputStateCommand entity exists, reads the current input state and switches
 * the player and player ship collectors on or off to match. On other frames nothing changes, so
 * the colliders keep their last setting.
 */
using Entitas;

/// <summary>
/// Enables loot collectors on the player and the player ship only while input is in the world state
/// </summary>
public class CollectorToggleHandler : IExecuteSystem
{
    GameContext gameContext;
    InputContext inputContext;
    IGroup<GameEntity> playerEntities;
    IGroup<GameEntity> inputStackCommandEntities;

    public CollectorToggleHandler(Contexts contexts)
    {
        gameContext = contexts.game;
        inputContext = contexts.input;
        playerEntities = gameContext.GetGroup(GameMatcher.PlayerCharacter);
        inputStackCommandEntities = gameContext.GetGroup(GameMatcher.InputStateCommand);
    }

    public void Execute()
    {
        bool inputCommandReceived = inputStackCommandEntities.count > 0;
        if (inputCommandReceived)
        {
            bool enableCollect = inputContext.GetCurrentInputState() == InputState.World;
            TogglePlayerCollector(enableCollect);
            TogglePlayerShipCollector(enableCollect);
        }
    }

    /// <summary>
    /// Each PlayerCharacter entity with a live transform is handled; one without a PlayerBehaviour
    /// is skipped.
    /// </summary>
    void TogglePlayerCollector(bool value)
    {
        foreach (GameEntity e in playerEntities)
        {
            if (e.hasTransform == false || e.transform.value == null)
            {
                continue;
            }

            e.transform.value.TryGetComponent<ProjectStar.PlayerBehaviour>(out var playerBehaviour);

            if (playerBehaviour)
            {
                playerBehaviour.lootCollectorCollider.enabled = value;
                playerBehaviour.magnetCollectorCollider.enabled = value;
            }
        }
    }

    void TogglePlayerShipCollector(bool value)
    {
        GameEntity playerShip = gameContext.playerShipEntity;

        // Skipped when there is no ship entity, when GameplayHelper reports the ship empty, or
        // when the ship has no live transform.
        if (playerShip == null
            || GameplayHelper.IsPlayerShipEmpty()
            || playerShip.hasTransform == false
            || playerShip.transform.value == null)
        {
            return;
        }

        // The ship toggles its loot collider and its magnet component, whereas the player toggles
        // two colliders.
        PlayerShipBehaviour behaviour = playerShip.transform.value.GetComponent<PlayerShipBehaviour>();
        if (behaviour != null)
        {
            behaviour.lootCollectorCollider.enabled = value;
            behaviour.lootMagnet.enabled = value;
        }
    }

}
