/*
 * Loops the assigned UI animation on this object while it is enabled and resets it when disabled.
 */
using UnityEngine;
using ProjectStar.UI;

public class SimpleTweenAnimPlayer : MonoBehaviour
{
    public UIAnimBase targetAnim;

    private void OnEnable()
    {
        targetAnim.PlayLoop(gameObject);
    }

    private void OnDisable()
    {
        targetAnim.Reset(gameObject);
    }
}
