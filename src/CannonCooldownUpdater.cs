/*
 * Decrements the regular and special cannon cooldown timers by frame time each frame.
 */
using Entitas;
using UnityEngine;

public class CannonCooldownUpdater : IExecuteSystem {

    readonly IGroup<GameEntity> entities;

    public CannonCooldownUpdater(Contexts contexts) {
        entities = contexts.game.GetGroup(GameMatcher.CannonCooldown);
    }

    public void Execute() {
        foreach (var iter in entities) {
            var cannonCooldown = iter.cannonCooldown;
            // A timer keeps ticking while it is zero or above, so it settles slightly below zero
            // and stops there.
            if (cannonCooldown.regular >= 0) {
                cannonCooldown.regular -= Time.deltaTime;
            }
            if (cannonCooldown.special >= 0) {
                cannonCooldown.special -= Time.deltaTime;
            }
        }
    }
}
