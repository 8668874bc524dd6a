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

  [GUI]
  public class GunAmmoUIComponent : IComponent {
    /// <summary>
    /// Primary index on the owner, so each gun owner has at most one ammo UI.
    /// </summary>
    [PrimaryEntityIndex] public GameEntity gunOwner;
    public GunAmmoUI value;
  }
}
