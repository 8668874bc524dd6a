using UnityEngine;

public class BoxResizer : MonoBehaviour
{
    public Transform landBounds;

    // Start is called before the first frame update
    void Start()
    {
        landBounds = transform.parent;
        transform.parent = null;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Logs the name of each object staying in contact, every physics step.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {
        Debug.Log(collision.collider.gameObject.name);
    }
}
