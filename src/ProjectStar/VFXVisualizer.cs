/*
 * Spawns the prefab at this object's position, logs the frame, and plays its VFXBehaviour,
 * destroying the instance when the effect completes.
 */
using UnityEngine;

namespace ProjectStar {
  public class VFXVisualizer : MonoBehaviour {
    public GameObject prefab;

    // for testing in dev
    public void Play() {
      GameObject go = Instantiate(prefab);
      go.transform.position = transform.position;

      Debug.Log($"GO instantiated on frame {Time.frameCount}");
      go.GetComponent<VFXBehaviour>().Play(() => Destroy(go));
    }
  }
}
