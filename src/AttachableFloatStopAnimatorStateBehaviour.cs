using Gardaro;
using UnityEngine;

public class AttachableFloatStopAnimatorStateBehaviour : StateMachineBehaviour
{
    /// <summary>
    /// Different from the despawn animation state behaviour because we are dealing with float entities
    /// </summary>
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Deactivates the object and then marks its entity for destruction, so no further
        // animation runs on it.
        var animGameObject = animator.gameObject;
        animGameObject.SetActive(false);
        UnityEntitasHelper.MarkEntityDestroy(animGameObject);
    }
}
