/*
 * Inspector settings for a visual effect; VFXBehaviour reads SwapMaterialInCave to choose outdoor
 * or interior materials.
 */
using UnityEngine;

namespace ProjectStar {
  public class VFXData : MonoBehaviour {
    public Vector3 offset;

    public bool followParent;
    public bool usePrefabRotation;
    public bool randomizeRotationX;
    public bool randomizeRotationY;
    public bool randomizeRotationZ;
    public bool randomFlipX;
    public bool SwapMaterialInCave;
  }
}
