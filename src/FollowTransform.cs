using UnityEngine;

public class FollowTransform : ExperimentalMonoBehaviour
{
    public Transform target;

    // Update is called once per frame
    void Update()
    {
        // Copies position only, every frame; target must be assigned.
        transform.position = target.position;
    }
}
