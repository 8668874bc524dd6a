namespace ProjectStar {
  using UnityEngine;
  using Entitas;

  // Cleanup systems are executed at the end of execution in the feature
  public class GameObjectDestroyedCleanup : ICleanupSystem {
    readonly IGroup<GameEntity> entities;

    public GameObjectDestroyedCleanup(Contexts contexts) {
      this.entities = contexts.game.GetGroup(GameMatcher.Transform);
    }

    /// <summary>
    /// Entities whose transform object is already gone get flagged, so they are destroyed on a
    /// later pass.
    /// </summary>
    public void Cleanup() {
      foreach (var e in entities) {
        if (e.isDestroyed && e.transform.value) {
          var gObj = e.transform.value.gameObject;
          GameObjectManager.Instance.ProcessDestructionCollection(gObj);
          gObj.SafeUnlink();
        } else if (!e.transform.value) {
          // assign the destroyed component so that ECSUtility can remove entity
          e.isDestroyed = true;
        }
      }
    }
  }
}
