/*
 * Shows the player's health on a HUD linked to a GUIEntity. Fill is drawn by resizing the front
 * bar's width as a fraction of the back bar's width, and OnHealth also starts or stops a looping
 * red pulse based on a configured threshold. Awake records every Image under healthBarContent with
 * its starting color in two parallel lists, and the warning shutdown walks them by index to
 * restore colors. Weapon icon changes cross-fade through an overlay image, and Toggle fades the
 * whole canvas group in or out.
 */
using DG.Tweening;
using Entitas;
using Gardaro;
using Gardaro.Core;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace ProjectStar
{
    public class PlayerHealthHUD : EntitasMono<GUIEntity, GUIContext>
    {
        [HeaderAttribute("[ References ]")]
        public RectTransform        backBarTransform;
        public RectTransform        frontBarTransform;
        public CanvasGroup          canvasGroup;
        public Image                weaponContentImage;
        public Image                weaponContentImageCrossFadeOverlay;
        public Canvas               canvas;
    
        public Transform healthBarContent;
        /// <summary>
        /// The same index in both lists refers to the same visual; entries are only added in Awake.
        /// </summary>
        List<Image>  healthBarContentAllVisuals = new List<Image>();
        List<Color>  healthBarContentInitialColors = new List<Color>();

        /// <summary>
        /// Guards HealthWarningAnimation so repeated low-health updates do not rebuild and restart
        /// the looping sequence.
        /// </summary>
        bool      playingHealthWarningAnimation;


        void Awake()
        {                   
            var visuals = healthBarContent.GetComponentsInChildren<Image>();
            foreach ( var visual in visuals )
            {
                healthBarContentAllVisuals.Add( visual );
                healthBarContentInitialColors.Add( visual.color );
            }
        }

        protected override void Link(GUIEntity entity)
        {
            entity.AddPlayerHealthHUD(this);
            entity.AddCanvas(canvas);
            entity.AddScaleCache(transform.localScale);
        }

        public void UpdateWeaponIcon(WeaponType weapnType)        
        {
            // When the weapon type has no entry the sprite stays null, and both images end up with
            // no sprite.
            AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.weaponCapIconTable.TryGetValue(weapnType, out Sprite newWeaponSprite);
            var duration = 0.45f;

            weaponContentImage.DOKill();
            weaponContentImageCrossFadeOverlay.DOKill();

            // The overlay fades the new sprite in over 0.45 s while the main image fades out. On
            // completion the main image takes the sprite at full alpha and the overlay is hidden,
            // so the final state lives on weaponContentImage alone. Killing first drops any
            // half-finished cross-fade along with its completion callback.
            weaponContentImageCrossFadeOverlay.gameObject.SetActive(true);
            weaponContentImageCrossFadeOverlay.sprite = newWeaponSprite;
            weaponContentImageCrossFadeOverlay.SetNativeSize();
            weaponContentImageCrossFadeOverlay.SetAlpha(0);

            weaponContentImageCrossFadeOverlay.DOFade(1, duration);
            weaponContentImage.DOFade(0, duration).OnComplete(() =>
            {
                weaponContentImage.sprite = newWeaponSprite;
                weaponContentImage.SetNativeSize();
                weaponContentImage.SetAlpha(1);
                weaponContentImageCrossFadeOverlay.gameObject.SetActive(false);
            });
            
        }
        public  void        OnHealth(GameEntity entity, int value)
        {
            // Example: max health 100 and value 25 give 0.25; with a threshold of 0.3 this starts
            // the warning, and any later ratio above the threshold stops it.
            float ratio = Mathf.InverseLerp(0f, entity.combatAgent.value.health.maxValue, (float)value);

            this.SetFill(ratio);
            if ( ratio <= AddressableSingletonScriptableObject<GameConfig>.Instance.UIInfoConfig.playerHealthWarningLevelThreshold )
            {
                    HealthWarningAnimation();
            }
            else
            {
                ShutdownHealthWarningAnimation();
            }
        }

        void ShutdownHealthWarningAnimation()
        {
            // Kill with complete stops the sequence targeted at this object. The scale then
            // returns to one over 0.4 s with SetUpdate(true), so it runs whatever the time scale,
            // and only visuals whose color differs from the stored one are tweened back.
            DOTween.Kill(this, true);
            this.healthBarContent.transform.DOKill();
            this.healthBarContent.DOScale( Vector3.one, 0.4f).SetUpdate(true);

            int index = 0;
            foreach ( var visual in healthBarContentAllVisuals )
            {
                var initColor = healthBarContentInitialColors[index];
                if ( visual.color != initColor )
                {
                    DOTweenModuleUI.DOColor( visual, initColor, 0.4f );
                }
                index++;
            }
            this.playingHealthWarningAnimation = false;
        }

        void HealthWarningAnimation()
        {
            if ( this.playingHealthWarningAnimation == true ) return;
				
            const float  punchSizeBase = 0.08f;
            const float  punchDuration = 0.70f;
            const float  punchElasticity = 15f;
            const int	punchVibrato = 2;
            const float  onCompleteDelay = 0.0f;
            const Ease punchEase = Ease.Linear;

            this.playingHealthWarningAnimation = true;
            // Killing the old sequence and resetting scale to one keeps the punch centered on the
            // normal size.
            DOTween.Kill(this, true);
            this.healthBarContent.transform.DOKill();
            this.healthBarContent.transform.localScale = Vector3.one;
            var sq = DOTween.Sequence();
            // Targeting this object lets DOTween.Kill(this) find and stop the sequence.
            sq.SetTarget(this);   
            sq.Append(this.healthBarContent.transform.DOPunchScale( new Vector3( punchSizeBase, punchSizeBase, punchSizeBase ), punchDuration, 
                                                           punchVibrato, punchElasticity));

            Color    toColor = Color.red;
            // Each visual turns red over half the punch time, 0.35 s, then its OnComplete starts a
            // separate 0.35 s tween back to the color it had when the sequence was built.
            float  colorDuration = punchDuration * 0.5f;    
            foreach ( var visual in healthBarContentAllVisuals )
            {
                var initColor = visual.color;
                sq.Join( visual.DOColor( toColor, colorDuration).OnComplete(
                    
                    () => 
                    {
                        DOTweenModuleUI.DOColor( visual, initColor, colorDuration);
                    }));
            }
            sq.AppendInterval(onCompleteDelay);
            // Loops until DOTween.Kill(this) in ShutdownHealthWarningAnimation or a rebuild here.
            sq.SetLoops(-1);
            sq.SetEase(punchEase);
        }

        public void SetFill(float fillAmount)
        {
            // Only the width changes and the height keeps the front bar's current value. Example:
            // a back bar width of 300 and fill 0.25 tween the front bar to 75 over 0.15 s.
            var size = frontBarTransform.sizeDelta;
            size.x = backBarTransform.sizeDelta.x * fillAmount;
            frontBarTransform.DOSizeDelta(size, 0.15f);
        }

        public void SetFillImmediate(float fillAmount)
        {
            var size = frontBarTransform.sizeDelta;
            size.x = backBarTransform.sizeDelta.x * fillAmount;
            frontBarTransform.sizeDelta = size;
        }

        /// <summary>
        /// Only the back bar changes; the front bar's width catches up on the next SetFill or
        /// SetFillImmediate.
        /// </summary>
        public void SetWidth(float width)
        {
            var backBarSize = backBarTransform.sizeDelta;
            backBarSize.x = width;
            backBarTransform.sizeDelta = backBarSize;
        }

        void TestSetWidth(float width)
        {
            SetWidth(width);
        }
        void TestSetFill(float fillAmount)
        {
            SetFill(fillAmount);
        }

        public void Toggle(bool showFlag)
        {
            var animDuration = 0.30f;
            var destAlpha = showFlag ? 1.0f : 0.0f;
            // Nothing happens when alpha already equals the target. A fade still in progress does
            // not match, so it is replaced.
            if (canvasGroup.alpha != destAlpha)
            {   
                if ( showFlag )
                {
                    // The object is activated before fading in so the fade can be seen; fading out
                    // leaves it active at alpha zero.
                    if (!this.gameObject.activeInHierarchy)
                    {   
                        gameObject.SetActive(true);
                    }
                }                        
                canvasGroup.DOKill();
                canvasGroup.DOFade(destAlpha, animDuration);
            }
        }

        public void HideCanvasIfVisible()
        {
            // Sets alpha instantly, without a tween.
            if ( canvasGroup.alpha > 0.0f )
            {
                canvasGroup.alpha = 0.0f;
            }
        }


    }
}
