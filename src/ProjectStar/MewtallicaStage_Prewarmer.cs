namespace ProjectStar {
  using Entitas;
  using UnityEngine;

  public class MewtallicaStage_Prewarmer : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
      // Pre-creates fifty instances of the projectile so the first volleys do not instantiate them
      // at runtime.
      GameObjectManager.Instance.CreatePool("Projectile_Cannonball_MewtallicaBossFight_Lightning", 50);
    }
  }
}
