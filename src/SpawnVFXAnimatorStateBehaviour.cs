/*
 * Records the animator's GameObject on state entry. SpawnVFX then creates the prefab at that
 * object's position with no rotation, so OnStateEnter must run first.
 */
using UnityEngine;

public class SpawnVFXAnimatorStateBehaviour : StateMachineBehaviour
{
    public GameObject objName;

    GameObject refObj;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        refObj = animator.gameObject;
    }

    public void SpawnVFX()
    {
        VFXFactory.CreateVFX(objName.name, refObj.transform.position, Quaternion.identity);
    }
}
