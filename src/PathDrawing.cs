/*
 * At start, caches its NavMeshAgent, the first Animator among its children, and the GameEntity
 * linked to this GameObject. Its update and gizmo hooks do nothing.
 */
using UnityEngine;
using UnityEngine.AI;
using Entitas.Unity;


public class PathDrawing : MonoBehaviour
{
    NavMeshAgent agent;
    public Animator animator;

    Vector3 lastPath;
    public Vector3 targetPosition;

    GameEntity e;

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponentInChildren<Animator>();

        // Assumes an entity link already exists on this GameObject when Start runs.
        e = gameObject.GetEntityLink().entity as GameEntity;
    }

    void Update()
    {
    }

    void OnDrawGizmos()
    {
    }
}
