/*
 * Fades the save parrot in or out: Awake gathers every SpriteRenderer under parrotObj, inactive
 * ones included, plus the pillow. A duration below EPSILON sets alpha immediately; otherwise any
 * tween tagged with the renderer's instance id is killed and a new DOFade is tagged with that id,
 * so a later fade replaces an earlier one.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class SaveParrotAnimationEventBehaviour : MonoBehaviour
{
    public Transform parrotObj;

    public SpriteRenderer pillowObj;

    List<SpriteRenderer> parrotRenderers = new();

    public void Awake()
    {
        parrotObj.GetComponentsInChildren(true, parrotRenderers);
        parrotRenderers.Add(pillowObj);
    }

    public void FadeOutSaveParrot(float duration)
    {
        foreach(var renderer in parrotRenderers)
        {
            // Only alpha changes; the rest of the colour is kept.
            var color = renderer.color;
            color.a = 0;
            if(duration < Constants.EPSILON)
            {
                renderer.color = color;
            }
            else
            {
                var tweenIntId = renderer.GetInstanceID();
                DOTween.Kill(tweenIntId);
                renderer.DOFade(0, duration).SetId(tweenIntId);
            }
        }
    }

    public void FadeInSaveParrot(float duration)
    {
        foreach (var renderer in parrotRenderers)
        {
            var color = renderer.color;
            color.a = 1;
            if (duration < Constants.EPSILON)
            {
                renderer.color = color;
            }
            else
            {
                var tweenIntId = renderer.GetInstanceID();
                DOTween.Kill(tweenIntId);
                renderer.DOFade(1, duration).SetId(tweenIntId);
            }
        }
    }
}
