using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Runs in edit mode too, so its Unity callbacks fire outside play mode.
/// </summary>
[ExecuteInEditMode]
public class NavMeshPlane : MonoBehaviour
{
    List<MeshRenderer> renderers = new List<MeshRenderer>();
    List<Collider> colliders = new List<Collider>();

    Dictionary<GameObject, int> tempColliders = new Dictionary<GameObject, int>();

    List<GameObject> tempMountains = new List<GameObject>();
    List<GameObject> tempGround = new List<GameObject>();
    List<GameObject> navGroundObj = new List<GameObject>();
    Queue bakingQueue= new Queue(); 

    MeshRenderer mesh;
    Collider navCollider; 
    float yAmount = 0.2f;

    /// <summary>
    /// Empty method; calling it does nothing.
    /// </summary>
    public void Bake()
    {
    }
}
