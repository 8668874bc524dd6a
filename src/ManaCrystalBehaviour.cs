/*
 * Draws one crystal as three layers: a filling image whose fillAmount tracks partial mana, a
 * filled image shown only at 100 or more, and an overlay used for colour flashes. SetFill tweens
 * fillAmount at a speed-based rate. When the tween completes it reveals the filled layer, with a
 * sound, if the value reached full, then runs the caller's callback. SetFillImmediate makes the
 * same changes without tweening.
 */
using DG.Tweening;
using Gardaro.Core;
using UnityEngine;
using UnityEngine.UI;

public class ManaCrystalBehaviour : MonoBehaviour
{
    [SerializeField] Image fillingCrystal;
    [SerializeField] Image filledCrystal;
    [SerializeField] Image overlayCrystal;

    private Vector3 originalScale;
    public Animation animationRef;
    
    void Start() {
        // Default to render cover layer on top of filled
        overlayCrystal.gameObject.SetActive(true);
        
        // Disable idle animation by default
        this.animationRef.enabled = false;

        // Default tint to clean overlay
        overlayCrystal.color = Color.clear;
        // Kept so the filled layer's scale can be restored after HideFilledCrystal shrinks it to
        // zero.
        originalScale = filledCrystal.rectTransform.localScale;
    }
    
    public void SetFill(int manaVal, bool playSoundOnFilled = true, System.Action onFinishCallback = null) {
        SetFill(manaVal, 3, playSoundOnFilled, onFinishCallback);

    }

    public void SetFill(int manaVal, float speed, bool playSoundOnFilled = true, System.Action onFinishCallback = null) {
        // 100 or more counts as a full crystal.
        bool manaIsFull = manaVal >= 100;
        
        if (filledCrystal.gameObject.activeSelf && manaIsFull == false)
            HideFilledCrystal();
        
        // DOKill(true) completes running tweens, so a pending OnComplete, such as the next step of
        // a fill chain, fires before the new tween starts.
        fillingCrystal.DOKill(true);
        filledCrystal.DOKill(true);
        filledCrystal.rectTransform.DOKill(true);
        fillingCrystal.DOFillAmount(GetFillAmount(manaVal), speed).SetSpeedBased().SetEase(Ease.OutQuad).OnComplete(() => {
            if (filledCrystal.gameObject.activeSelf == false && manaIsFull) {
                ShowFilledCrystal();
                if (playSoundOnFilled) {
                    Contexts.sharedInstance.audio.PlaySound(GameConfig.Instance.audioConfig.manaCrystalFilledSFX);
                }
            }

            onFinishCallback?.Invoke();
        });
    }

    public void SetFillImmediate(int manaVal) {
        bool manaIsFull = manaVal >= 100;
        
        // When full, fillAmount is left as it is because the filled layer covers it.
        if(manaIsFull == false)
            fillingCrystal.fillAmount = GetFillAmount(manaVal);

        if (filledCrystal.gameObject.activeSelf && manaIsFull == false)
            HideFilledCrystal();
        else if (filledCrystal.gameObject.activeSelf == false && manaIsFull)
            ShowFilledCrystal();
    }
    
    void HideFilledCrystal() {
        filledCrystal.DOKill(true);
        filledCrystal.rectTransform.DOKill(true);
        filledCrystal.DOFade(0, 0.2f);
        filledCrystal.rectTransform.DOScale(0, 0.2f).OnComplete(() => {
            // Scale is restored before deactivating so the layer reappears at its normal size.
            filledCrystal.rectTransform.localScale = this.originalScale;
            filledCrystal.gameObject.SetActive(false);
        });
    }

    void ShowFilledCrystal() {
        filledCrystal.DOKill(true);
        filledCrystal.rectTransform.DOKill(true);
        filledCrystal.rectTransform.localScale = this.originalScale;
        // Flashes the overlay in the filled colour, fading out over half a second.
        TintOverlayCrystal(0.5f, GameConfig.Instance.development.manaCrystalFilledColor);
        filledCrystal.gameObject.SetActive(true);
        filledCrystal.SetAlpha(1);
    }

    public void TintOverlayCrystal(float duration, Color color) {
        overlayCrystal.DOKill(true);
        overlayCrystal.color = color;
        overlayCrystal.DOFade(0, duration);
    }

    float GetFillAmount(int manaVal) {
        // Maps a crystal's share into the 0.2 to 0.8 band: 0 gives 0.2, half a crystal 0.5, and a
        // full crystal 0.8.
        return manaVal * Constants.ManaPerManaCrystalReciprocal * 0.6f + 0.2f;
    }
}
