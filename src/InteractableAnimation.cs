/*
 * Plays pre- and post-interaction clips on an Animation component in response to the sibling
 * interactable's events. Awake jumps the pre clip straight to its end pose. On success the post
 * clip plays. With restoreAnimUponInteraction off, successes alternate between the post and pre
 * clips. With it on, the pre clip replays each time the interactable becomes active again.
 */
using UnityEngine;

[RequireComponent(typeof(InteractableBehaviour))]
public class InteractableAnimation : MonoBehaviour
{
    public Animation animationRef;
    public AnimationClip preInteractClip;
    public AnimationClip postInteractClip;
    [Tooltip("If true, animation always revert to preinteract once downtime is over after an interaction")]
    public bool restoreAnimUponInteraction = true;

    private InteractableBehaviour interactable;
    private AnimationClip currAnimation;

    private void Awake()
    {
        interactable = GetComponent<InteractableBehaviour>();
        interactable.onInteractableActive.AddListener(OnInteractionActive, false);
        interactable.onInteractSuccess.AddListener(OnInteractionSuccess, false);

        PlayAnimation(preInteractClip, true);
    }

    private void OnInteractionActive()
    {
        if(restoreAnimUponInteraction)PlayAnimation(preInteractClip);
    }

    private void OnInteractionSuccess()
    {
        var targetToPlay = this.postInteractClip;
        // With restore off, the first success plays post, the second plays pre, the third plays
        // post again.
        if(!restoreAnimUponInteraction && currAnimation == postInteractClip)targetToPlay = this.preInteractClip;
        PlayAnimation(targetToPlay);
    }

    private void PlayAnimation(AnimationClip clip, bool playLastFrame = false)
    {
        if (animationRef && clip)
        {
            // With playLastFrame, time is set to the clip length so its end pose shows
            // immediately. The clip must be present on animationRef under its own name.
            animationRef[clip.name].time = playLastFrame ? clip.length : 0;
            animationRef.Play(clip.name);
            currAnimation = clip;
        }
    }
}
