/*
 * Culls an Animator by disabling it, except while the current state on layer 0 is named "Escape",
 * which keeps it running.
 */
using UnityEngine;
using Lanlezo.LodHelper;

public class AnimatorCulling : CustomCulling<Animator>
{
    protected override void ForceCulled(Animator element)
    {
        if (element.GetCurrentAnimatorStateInfo(0).IsName("Escape"))
        {
            return;
        }
        element.enabled = false;
    }
    protected override void ForceUnculled(Animator element)
    {
        element.enabled = true;
    }

    protected override void ToggleCulling(Animator element, bool cullState)
    {
        // The Escape guard applies only to culling. Unculling always re-enables the Animator, and
        // a denied cull leaves the Animator as it was.
        if (cullState)
        {
            if (element.GetCurrentAnimatorStateInfo(0).IsName("Escape"))
            {
                Debug.Log("Culling denied");
                return;
            }
        }
        element.enabled = !cullState;
    }
}
