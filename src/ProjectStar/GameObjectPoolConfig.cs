using UnityEngine;
using UnityEngine.AddressableAssets;

namespace ProjectStar
{
  /// <summary>
  /// Configuration that is used to pool GameObjects that will be referenced during runtime
  /// </summary>
  [CreateAssetMenu(
    menuName = "Project Star/Config/GameObjectPool",
    fileName = "Assets/_ProjectStar/Data/GameObjectPool/NewConfig"
    )]
  public class GameObjectPoolConfig : ScriptableObject
  {
    public AssetReference assetReference;
    public int prewarm = 0;
  }
}
