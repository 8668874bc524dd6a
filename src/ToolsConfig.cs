/*
 * Addressable singleton asset that gathers mountain containers under the WORLD ASSETS scene object
 * and merges their pieces into combined meshes. GetMountains fills the mountains list and orders
 * each container's children as a nearest-neighbour chain. GroupMountains then wraps each ungrouped
 * piece in a new CombinedMountain object with a MeshCombiner. It pulls in every sibling that
 * shares the piece's material and whose world box touches the growing group, using GetBounds and
 * ContainBounds for the test.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

[System.Serializable]
public class ToolsConfig : AddressableSingletonScriptableObject<ToolsConfig>
{
    public GameObject MapTextObj, MapTextParent;
    public Vector3 btmStartPosition;
    public Vector2 mapSize;
    public float spaceBetween;
    public int horizontalTimes;
    public int verticalTimes;
    public Vector2 rectSize;

    /// <summary>
    /// GroupMountains works over whatever this list holds, so GetMountains has to fill it first.
    /// </summary>
    public List<GameObject> mountains = new List<GameObject>();
    public List<GameObject> bottomLeft = new List<GameObject>();

    public void GenerateBorderMapText()
    {

    }

    public void GetMountains()
    {
        bottomLeft.Clear();
        mountains.Clear();

        foreach (Transform child in GameObject.Find("WORLD ASSETS").transform)
        {
            foreach (Transform child2 in child)
            {
                if (child2.gameObject.name == "MOUNTAINS" || child2.gameObject.name == "MOUNTAIN")
                {
                    mountains.Add(child2.gameObject);
                }
            }
        }

        // Moves each closer child up to index i+1, so the chain follows nearest neighbours.
        // Example: x positions [0,5,2,1] become [0,2,5,1], then [0,1,2,5].
        foreach (GameObject obj in mountains)
        {
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                Vector3 startingObjPos = obj.transform.GetChild(i).position;

                for (int j = i + 2; j < obj.transform.childCount; j++)
                {
                    Vector3 nextObjPos = obj.transform.GetChild(i + 1).position;

                    if (Vector3.Distance(obj.transform.GetChild(j).position, startingObjPos) < Vector3.Distance(nextObjPos, startingObjPos))
                    {
                        obj.transform.GetChild(j).SetSiblingIndex(i + 1);
                    }
                }
            }
        }
    }

    public void GroupMountains()
    {
        foreach(GameObject parent in mountains)
        {
            for (int i = 0; i < parent.transform.childCount; i++)
            {
                if (!parent.transform.GetChild(i).gameObject.name.StartsWith("CombinedMountain"))
                {
                    MeshCombiner combiner;

                    CreateMountainGroup(parent.transform, i, out combiner);
                    // The new group now sits at index i, so stepping forward points i at the
                    // original piece.
                    i++;

                    Transform holder = parent.transform.GetChild(i);
                    combiner.transform.localPosition = Vector3.zero;
                    holder.parent = combiner.transform;

                    // childCount is read on each pass, so pieces pulled in below also act as
                    // sources and the group grows transitively.
                    for (int j = 0; j < combiner.gameObject.transform.childCount; j++)
                    {
                        Transform source = combiner.gameObject.transform.GetChild(j);

                        Bounds bounds = GetBounds(source.transform, source.GetComponentInChildren<MeshFilter>().sharedMesh);
                        Material sourceMat = source.gameObject.GetComponentInChildren<MeshRenderer>().sharedMaterial;

                        // Indices before i now hold only groups. x-- offsets the shift when a
                        // target leaves the parent.
                        for (int x = i; x < parent.transform.childCount; x++)
                        {
                            Transform target = parent.transform.GetChild(x);

                            Bounds boundsTarget = GetBounds(target.transform, target.gameObject.GetComponentInChildren<MeshFilter>().sharedMesh);
                            Material targetMat = target.gameObject.GetComponentInChildren<MeshRenderer>().sharedMaterial;

                            if (sourceMat == targetMat)
                            {
                                if (ContainBounds(bounds, boundsTarget))
                                {
                                    target.parent = holder.parent;
                                    x--;
                                }
                            }
                        }
                    }

                    combiner.CombineMeshes(true);

                    SaveCombinedMesh(combiner.GetComponent<MeshFilter>().sharedMesh, combiner.FolderPath, combiner.gameObject.transform.parent.parent.name);

                    combiner.gameObject.isStatic = true;
                    // With the pieces moved out, index i holds the next ungrouped sibling, and
                    // stepping back lets the loop's increment land on it.
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Bounds.Intersects also counts boxes that only touch, so pieces sharing a face still join.
    /// </summary>
    public static bool ContainBounds(Bounds bounds, Bounds target)
    {
        return bounds.Intersects(target);
    }

    /// <summary>
    /// World-space axis-aligned box from the mesh vertices, which needs at least one vertex.
    /// Example: (0,0,0) and (1,2,0) under an unrotated, unscaled transform at (10,0,0) give min
    /// (10,0,0) and max (11,2,0).
    /// </summary>
    public static Bounds GetBounds(Transform transform, Mesh mesh)
    {
        Vector3[] vertices = mesh.vertices;

        Vector3 vMin = transform.TransformPoint(vertices[0]);
        Vector3 vMax = vMin;
        for (int i = 1; i < vertices.Length; i++)
        {
            Vector3 vertex = transform.TransformPoint(vertices[i]);
            for (var j = 0; j < 3; j++)
            {
                vMax = Vector3.Max(vertex, vMax);
                vMin = Vector3.Min(vertex, vMin);
            }
        }

        Bounds boundingBox = new Bounds();
        boundingBox.SetMinMax(vMin, vMax);

        return boundingBox;
    }

    /// <summary>
    /// The group takes the sibling slot of the piece it starts from. Its renderer casts and
    /// receives no shadows.
    /// </summary>
    private void CreateMountainGroup(Transform parent, int index, out MeshCombiner combiner)
    {
        GameObject combined = new GameObject();
        combined.name = "CombinedMountain " + index;

        combiner = combined.AddComponent<MeshCombiner>();
        combiner.DeactivateCombinedChildren = false;
        combiner.DeactivateCombinedChildrenMeshRenderers = true;

        MeshRenderer meshRenderer = combined.GetComponent<MeshRenderer>();
        meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        meshRenderer.receiveShadows = false;
        meshRenderer.allowOcclusionWhenDynamic = false;
        meshRenderer.motionVectorGenerationMode = MotionVectorGenerationMode.ForceNoMotion;

        combined.transform.parent = parent;
        combined.transform.SetSiblingIndex(index);
    }

    public string SaveCombinedMesh(Mesh mesh, string folderPath, string parentName)
    {
        return "";
    }
}
