using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Combines the meshes of its children into one mesh on its own MeshFilter, in its local space,
/// takes the first child's material, then switches off the children or only their renderers as set.
/// </summary>
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class MeshCombiner : MonoBehaviour
{
    public bool DeactivateCombinedChildren = true;
    public bool DeactivateCombinedChildrenMeshRenderers;
    /// <summary>
    /// Folder a combined mesh is saved to.
    /// </summary>
    public string FolderPath = "Assets/CombinedMeshes";

    public void CombineMeshes(bool showCreatedMeshInfo)
    {
        var vertices = new List<Vector3>();
        var triangles = new List<int>();
        var ownFilter = GetComponent<MeshFilter>();
        var combined = new List<MeshFilter>();

        foreach (var filter in GetComponentsInChildren<MeshFilter>())
        {
            if (filter == ownFilter || filter.sharedMesh == null)
            {
                continue;
            }
            int offset = vertices.Count;
            foreach (var vertex in filter.sharedMesh.vertices)
            {
                vertices.Add(transform.InverseTransformPoint(filter.transform.TransformPoint(vertex)));
            }
            foreach (var index in filter.sharedMesh.triangles)
            {
                triangles.Add(index + offset);
            }
            combined.Add(filter);
        }

        var mesh = new Mesh { vertices = vertices.ToArray(), triangles = triangles.ToArray() };
        mesh.RecalculateBounds();
        ownFilter.sharedMesh = mesh;
        if (combined.Count > 0 && combined[0].TryGetComponent(out MeshRenderer firstRenderer))
        {
            GetComponent<MeshRenderer>().sharedMaterial = firstRenderer.sharedMaterial;
        }

        foreach (var filter in combined)
        {
            if (DeactivateCombinedChildren)
            {
                filter.gameObject.SetActive(false);
            }
            else if (DeactivateCombinedChildrenMeshRenderers && filter.TryGetComponent(out MeshRenderer meshRenderer))
            {
                meshRenderer.enabled = false;
            }
        }

        if (showCreatedMeshInfo)
        {
            Debug.Log($"{name}: combined {combined.Count} meshes into {vertices.Count} vertices.");
        }
    }
}
