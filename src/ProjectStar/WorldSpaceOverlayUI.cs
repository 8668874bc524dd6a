/*
 * Sets the depth test to Always for every UI graphic under this object, so world-space UI draws
 * over scene geometry. It runs on Start, in the editor too, and whenever a panel linking to this
 * canvas calls it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using UnityEngine.Rendering;

namespace ProjectStar {
  [ExecuteInEditMode]
  public class WorldSpaceOverlayUI : MonoBehaviour {
    void Start() {
      UpdateZTestMode();
    }

    private const string shaderTestMode = "unity_GUIZTestMode";

    public void UpdateZTestMode() {
      var subGraphics = gameObject.GetComponentsInChildren<Graphic>();

      foreach (var graphic in subGraphics) {
        // TextMeshPro sub-meshes are skipped, and their materials stay as they are.
        if (graphic.GetComponent<TMP_SubMeshUI>() != null) {
          continue;
        }

        if (graphic != null) {
          Material matInst = graphic.material;

          // A graphic still on its shared default material gets its own copy of the rendering
          // material, so the shared default is left unchanged.
          if (matInst == null || matInst == graphic.defaultMaterial) {
            matInst = new Material(graphic.materialForRendering);
          }

          matInst.SetInt(shaderTestMode, (int) CompareFunction.Always);

          graphic.material = matInst;
        }
      }
    }
  }
}
