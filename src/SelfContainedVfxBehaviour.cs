/*
 * Returns its own game object to the object manager when OnFinishDeathAnim is called; Reset takes
 * the animator from the same object.
 */
using UnityEngine;
using Gardaro;
using ProjectStar;

public class SelfContainedVfxBehaviour : MonoBehaviour
{
    public Animator animator;

    public void OnFinishDeathAnim()
    {
        SingletonMonoBehaviour<GameObjectManager>.Instance.DespawnNonEntity(gameObject);
    }

    void Reset()
    {
        animator = GetComponent<Animator>();
    }
}
