/*
 * Jitters each visible character of the text every frame. The mesh is regenerated, and each of a
 * glyph's four vertices is offset at random, scaled by a sine of time. The vertices are then
 * written back to every sub-mesh. Because ForceMeshUpdate rebuilds clean vertices each frame, the
 * offsets never build up.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TMP_Text))]
public class TextMeshVibrateEffect : MonoBehaviour
{
    [Range(0f,100f)]
    public float vibrationStrength = 0f;
    [Range(0f, 10f)]
    public float vibrationSpeed = 0f;

    TMP_Text textMesh;

    void Awake()
    {
        textMesh = GetComponent<TMP_Text>();
    }

    void OnEnable()
    {
        // Clears the cached mesh data when the effect is re-enabled.
        textMesh.textInfo.ClearMeshInfo(true);
    }

    void Update()
    {
        textMesh.ForceMeshUpdate();
        var textInfo = textMesh.textInfo;
        for (int i = 0; i < textInfo.characterCount; i++)
        {
            var characterInfo = textInfo.characterInfo[i];
            if (!characterInfo.isVisible)
            {
                continue;
            }
            var vertices = textInfo.meshInfo[characterInfo.materialReferenceIndex].vertices;
            for (int j = characterInfo.vertexIndex; j < characterInfo.vertexIndex + 4; j++)
            {
                // The amplitude follows a sine of period 2 / vibrationSpeed seconds, so a speed of
                // 1 gives a 2 s cycle that passes through zero twice. A strength of 10 allows
                // offsets of up to 10 units. Each vertex gets its own random offset, so glyphs
                // warp instead of moving as a whole.
                float vibrationCO = Mathf.Sin(Time.time * Mathf.PI * vibrationSpeed) * vibrationStrength;
                vertices[j] += new Vector3(vibrationCO * Random.Range(-1f, 1f), vibrationCO * Random.Range(-1f, 1f), 0);
            }
        }
        // Each sub-mesh must be pushed back separately, because characters can use different
        // materials.
        for (int i = 0; i < textInfo.meshInfo.Length; i++)
        {
            var meshInfo = textInfo.meshInfo[i];
            meshInfo.mesh.vertices = meshInfo.vertices;
            textMesh.UpdateGeometry(meshInfo.mesh, i);
        }
    }
}
