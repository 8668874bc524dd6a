using UnityEngine;

/// <summary>
/// Randomizes Animation Start Time from a Component
/// </summary>
[RequireComponent(typeof(Animation))]
public class RandomizeAnimationStartTime : MonoBehaviour
{
    /// <summary>
    /// Must name a state in the Animation component, or the indexer returns null and OnEnable
    /// throws.
    /// </summary>
    [SerializeField] private string animationStateName;
    [SerializeField] private Animation animation;
    [SerializeField] private float randomizeFrom;
    /// <summary>
    /// The random factor is drawn between randomizeFrom and randomizeTo, 0 to 1 by default, and is
    /// used directly as normalized time.
    /// </summary>
    [SerializeField] private float randomizeTo = 1f;

    private void OnEnable()
    {
        // Jump to Normalized Time
        animation[animationStateName].normalizedTime = Random.Range(randomizeFrom, randomizeTo);

        // Play the Animation
        animation.Play(PlayMode.StopAll);
    }

    private void OnDisable()
    {
        animation.Stop();
    }
}
