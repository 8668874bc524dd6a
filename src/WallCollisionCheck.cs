using UnityEngine;

public class WallCollisionCheck : MonoBehaviour
{
    /// <summary>
    /// Captures the starting position and x scale in Start.
    /// </summary>
    private Vector3 originalPosition;
    private float originalXScale;

    public Collider refCollider;
    // Start is called before the first frame update
    protected void Start()
    {
        originalPosition = transform.position;
        originalXScale = transform.localScale.x;
    }

    // Update is called once per frame
    protected void Update()
    {
       
    }

    private void OnTriggerEnter(Collider other)
    {
    }

    void OnTriggerStay(Collider other)
    {
    }

    void OnTriggerExit(Collider other)
    {
    }
}
