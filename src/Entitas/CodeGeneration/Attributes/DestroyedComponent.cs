namespace Entitas.CodeGeneration.Attributes {
  /* This class is used to make it conditionally compile between 
   * Entitas.CodeGeneration.Attributes and Entitas. 
   * The attributes must exist in both namespaces!
   * This is not required when your project doesn't have an Entitas.Unity.dll and you 
   * can simply use UnityEngine instead
  */
}

namespace ProjectStar {
  using Entitas;
  using Entitas.CodeGeneration.Attributes;

  /// <summary>
  /// Flag present in every context; an entity that carries it at cleanup time is destroyed.
  /// </summary>
  [Input]
  [Game]
  [Combat]
  [GameState]
  [Audio]
  [GUI]
  [AI]
  [Framework]
  [World]
  [Event(EventTarget.Self, EventType.Added)]
  [Cleanup(CleanupMode.DestroyEntity)]
  public class DestroyedComponent : IComponent { }
}
