/*
 * A pooled marker that shows a deny or lock icon on its GUI entity, playing show, looping idle and
 * hide clips. Show and Hide drop calls while a show or hide clip is still playing, so those clips
 * are never cut off. Hide reports completion after a wait equal to the hide clip's length.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Sigtrap.Relays;
using ProjectStar;

public class DenyInteractionUIBehaviour : EntitasMono<GUIEntity, GUIContext>, IPoolable
{
    public Animation animationRef;

    public AnimationClip showClip;
    public AnimationClip hideClip;
    public AnimationClip idleClip;

    public Image displayIcon;
    public Sprite lockIconSprite;
    public Sprite denyIconSprite;

    public Relay onReturnToPoolRelay
    {
        get { return _onReturnToPoolRelay; }
    }

    protected override void Link(GUIEntity entity)
    {
        entity.AddDenyInteractionUI(this);
        // The RectTransform is registered next to the behaviour so other code can position the
        // marker through the entity.
        entity.AddRectTransform(GetComponent<RectTransform>());
    }

    public void SetOffSet(Vector2 offset)
    {
        // The offset moves the animated child, not this object's own RectTransform.
        var rectTransform = animationRef.GetComponent<RectTransform>();
        if (rectTransform != null)
        {
            rectTransform.anchoredPosition = offset;
        }
    }

    public void Show(bool showLockedIcon = false)
    {
        // Playing but not idle means the show or hide clip is running, so this call is dropped.
        if (animationRef.isPlaying && !animationRef.IsPlaying(idleClip.name)) return;

        // Cancels any pending hide-completion wait so its callback cannot fire after the marker is
        // shown again.
        StopAllCoroutines();

        animationRef.Play(showClip.name);
        // Idle is queued so it starts looping as soon as the show clip ends.
        animationRef.PlayQueued(idleClip.name);

        displayIcon.sprite = showLockedIcon ? lockIconSprite : denyIconSprite;
    }

    public void Hide(System.Action animCompleteCallback)
    {
        if (animationRef.isPlaying && !animationRef.IsPlaying(idleClip.name)) return;

        StopAllCoroutines();
        animationRef.Play(hideClip.name);

        // Timed by clip length with WaitForSeconds, so the wait follows scaled time.
        StartCoroutine(WaitForAnimComplete(hideClip, animCompleteCallback));
    }

    private IEnumerator WaitForAnimComplete(AnimationClip clip, System.Action animCompleteCallback)
    {
        yield return new WaitForSeconds(clip.length);

        animCompleteCallback?.Invoke();
    }

    #region IPoolable
    GameObject IPoolable.gameObject
    {
        get { return this.gameObject; }
    }

    #endregion

    private Relay _onReturnToPoolRelay = new Relay();
}
