/*
 * Two fade directions, with FadeOut valued 0 and FadeIn valued 1.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.AddressableAssets;

public enum FadeTransition
{
    FadeOut,
    FadeIn
}
