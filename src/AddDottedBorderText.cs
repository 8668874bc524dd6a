using TMPro;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
using UnityEditor.AssetImporters;
#endif

public class AddDottedBorderText : MonoBehaviour
{
    static ToolsConfig currentConfig;

    public static void FindAllChild(Transform transform)
    {
    }

    static void PopulateAllText()
    {
#if UNITY_EDITOR
        if (Selection.gameObjects.Length == 0)
            return;

        var selection = Selection.gameObjects;

        var textMeshPro = selection[0].GetComponent<TextMeshProUGUI>();
        if (textMeshPro != null)
        {
            textMeshPro.text = "The quick brown fox jumps over the lazy dog";
            textMeshPro.color = Color.yellow;
            textMeshPro.fontMaterial.SetFloat(ShaderUtilities.ID_OutlineWidth, 2.0f);
            textMeshPro.color = Color.white;


            MarkSceneDirty();
        }
#endif
    }

    static void MarkSceneDirty()
    {
#if UNITY_EDITOR
        EditorUtility.SetDirty(Selection.gameObjects[0]);

        if (!Application.isPlaying)
        {
            UnityEditor.SceneManagement.EditorSceneManager.MarkSceneDirty(UnityEditor.SceneManagement.EditorSceneManager.GetActiveScene());
        }
#endif
    }
}
