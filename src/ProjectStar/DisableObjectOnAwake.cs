/*
 * Deactivates its GameObject as soon as Awake runs; the sprites list goes unused.
 */
namespace ProjectStar {
  using System.Collections.Generic;
  using UnityEngine;

  public class DisableObjectOnAwake : MonoBehaviour {
    public List<SpriteRenderer> sprites;

    void Awake() {
      gameObject.SetActive(false);
    }
  }
}
