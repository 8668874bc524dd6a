/*
 * Inspector data only: an Animation, a clip and a speed range.
 */
using UnityEngine;

public class KiddCatHammerAnimationHandler : MonoBehaviour
{
    public Animation targetAnim;
    public AnimationClip targetAnimClip;

    [Range(1, 10)]
    public float maxAnimSpeed = 1.0f;
    public float minAnimSpeed = 1.0f;
}
