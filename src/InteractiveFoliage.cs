/*
 * When a collider carrying PlayerBehaviour enters the trigger, it plays the optional sound at this
 * position. It then rotates the visual by rotationDir*strength over duration and back again with a
 * two-loop yoyo tween.
 */
using UnityEngine;
using DG.Tweening;
using ProjectStar;

public class InteractiveFoliage : MonoBehaviour
{
    public SoundData feedbackAudio;
    public Transform visual;
    public Vector3 rotationDir;
    public float strength;
    public float duration;
    public Ease ease;

    private void Awake()
    {
        // With no visual assigned, the component's own transform is animated.
        if (!visual)
        {
            visual = transform;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other != null && other.GetComponent<PlayerBehaviour>())
        {
            PlayInteractionFeedbackEffect();
        }
    }

    private void PlayInteractionFeedbackEffect()
    {
        if (feedbackAudio != null)
        {
            Contexts.sharedInstance.audio.PlaySound(feedbackAudio, gameObject.transform.position);
        }

        // Completing any running tween first sends the visual back to its resting rotation, so
        // repeated touches restart the sway instead of stacking blendable rotations.
        visual.DOKill(true);
        visual.DOBlendableLocalRotateBy(rotationDir * strength, duration, RotateMode.Fast).SetEase(ease).SetLoops(2, LoopType.Yoyo);
    }
}
