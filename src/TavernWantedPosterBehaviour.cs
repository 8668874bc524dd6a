/*
 * Drives the look of a wanted poster's sprites from its state using DOTween colour tweens. Awake
 * caches each renderer's starting colour, and those colours later serve as targets to return to.
 * Setting the state through the property or SetPosterState records it and re-tweens the renderers.
 * Every tween shares this object's instance ID, so a new state kills the previous tweens,
 * including endless pulse loops.
 */
using DG.Tweening;
using UnityEngine;

public class TavernWantedPosterBehaviour : MonoBehaviour {
    public TavernWantedPosterData wantedPosterData;

    WantedPosterState _posterState;

    #region State Accessors
    /// <summary>
    /// Assigning through this property uses the default 0.3 second tween duration; call
    /// SetPosterState directly to use another duration.
    /// </summary>
    public WantedPosterState posterState {
        get => _posterState;
        set =>
            SetPosterState(value);
    }
    #endregion

    #region SerializeField
    public GameObject visualsContainer;
    public SpriteRenderer shadow;
    public SpriteRenderer posterBackground;
    public SpriteRenderer posterDetails;
    public SpriteRenderer stamp;
    #endregion

    #region Color Caches
    Color shadowColor;
    Color posterBackgroundColor;
    Color posterDetailsColor;
    Color stampColor;
    #endregion

    // Poster data
    public Color unclaimedPulseColor;
    /// <summary>
    /// Length of each leg of the yoyo pulse between the current poster colours and the pulse
    /// colour.
    /// </summary>
    public float unclaimedPulseDuration;

    void Awake() {
        shadowColor = shadow.color;
        posterBackgroundColor = posterBackground.color;
        posterDetailsColor = posterDetails.color;
        stampColor = stamp.color;
    }


    public void SetPosterState(WantedPosterState state, float tweenDuration = 0.3f) {
        _posterState = state;
        UpdatePosterRenderers(state, tweenDuration);
    }

    public void UpdatePosterRenderers(WantedPosterState state, float tweenDuration = 0.3f) {
        int tweenID = GetInstanceID();
        // Killing by ID first stops any running tweens, infinite loops included, so two states
        // never fight over the same renderer.
        DOTween.Kill(tweenID);

        switch (state) {
            case WantedPosterState.INCOMPLETE:
                posterBackground.DOColor(posterBackgroundColor, tweenDuration).SetId(tweenID);
                posterDetails.DOColor(posterDetailsColor, tweenDuration).SetId(tweenID);
                stamp.DOFade(0, tweenDuration).SetId(tweenID);
                break;
            case WantedPosterState.COMPLETE_UNCLAIMED:
                // A loop count of -1 repeats forever; these tweens end only when the next state
                // change kills the ID.
                posterBackground.DOColor(unclaimedPulseColor, unclaimedPulseDuration).SetLoops(-1, LoopType.Yoyo).SetId(tweenID);
                posterDetails.DOColor(unclaimedPulseColor, unclaimedPulseDuration).SetLoops(-1, LoopType.Yoyo).SetId(tweenID);
                stamp.DOFade(0, tweenDuration).SetId(tweenID);
                break;
            case WantedPosterState.COMPLETE_CLAIMED:
                posterBackground.DOColor(posterBackgroundColor, tweenDuration).SetId(tweenID);
                posterDetails.DOColor(posterDetailsColor, tweenDuration).SetId(tweenID);
                // The stamp fades back to its cached alpha rather than to full opacity.
                stamp.DOFade(stampColor.a, tweenDuration).SetId(tweenID);
                break;
            // For unknown states, the renderers stay wherever the killed tweens left them.
            default:
                break;
        }
    }

    void SetRendererColorsToDefault() {
        shadow.color = shadowColor;
        posterBackground.color = posterBackgroundColor;
        posterDetails.color = posterDetailsColor;
        stamp.color = stampColor;
    }

    void PopulateReferences() {
        shadow = transform.Find("Shadow").GetComponent<SpriteRenderer>();
        posterBackground = transform.Find("Poster").GetComponent<SpriteRenderer>();
        posterDetails = transform.Find("Portrait").GetComponent<SpriteRenderer>();
        stamp = transform.Find("Stamp").GetComponent<SpriteRenderer>();
    }



    void TestSetState(WantedPosterState state) {
        SetPosterState(state);
    }

}
