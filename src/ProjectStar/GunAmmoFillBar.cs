using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.UI;

namespace ProjectStar
{
    /// <summary>
    /// Represents a small portion (fill bar) that indicates the filled amount of a specific context
    /// that uses this visualization. This fill bar is meant to represent a small fractional
    /// portion of the total possible filled % of a given context, but can also be used to represent
    /// a non-fractional (whole number) of filled amount as well. e.g. represents 0% - 100% of
    /// ammunition in the gun's clip for a reload progress bar.
    /// </summary>
    public class GunAmmoFillBar : MonoBehaviour, IPoolable, IPoolableOnAlive, IPoolableOnDead
    {

        public UnityEngine.UI.Image fillBar;
        public Image tintOverlay;
        /**
         * Used when no reloading of gun ammo is happening
         */
        private Color fillColor;
        /**
         * Used when this fill bar is used to represent reloading progress for gun ammo.
         * May or may not be the same as the fillColor value.
         */
        private Color reloadingColor;
        /**
         * Represents the shine that moves across the bar itself. Position is updated
         * via tweening for visual feedback usage to make the gun ammo
         * UI feel a bit more lively
         */
        public RectTransform shineOverlay;
        public float colorPulseDuration = 0.3f;
        public float shineDuration = 1.5f;
        public float shineInterval = 3;

        #region IPoolable
        GameObject IPoolable.gameObject => gameObject;
        private Relay _onReturnToPoolRelay = new Relay();
        public Relay onReturnToPoolRelay => _onReturnToPoolRelay;

        #endregion

        private void Awake()
        {
            Reset();
        }

        public void OnPoolAlive()
        {
            filled = false;
            Reset();
        }
        public void OnPoolDead()
        {
            filled = false;
            Reset();
        }
        /// <summary>
        /// A progress of 0 hides the bar by zeroing its alpha and stops the shine. 1 uses
        /// fillColor, and anything in between uses reloadingColor. Progress is compared exactly, so
        /// 0.999f counts as reloading.
        /// </summary>
        public void UpdateFill(float progress)
        {
            fillBar.fillAmount = progress;
            filled = progress == 1;
            if (progress == 0)
            {
                fillBar.color = new Color(fillBar.color.r, fillBar.color.g, fillBar.color.b, 0);
                shineOverlay.gameObject.SetActive(false);
                shineOverlay.DOKill();
            }
            // only change to normal color if full, otherwise could be reloading
            // use the default color when full and isn't reloading
            else if (filled)
            {
                fillBar.color = fillColor;
            }
            // use active reloading color when not full and reloading
            else
            {
                fillBar.color = reloadingColor;
                shineOverlay.gameObject.SetActive(false);
                shineOverlay.DOKill();
            }


        }
        /// <summary>
        /// Set only by UpdateFill (true only at exactly 1) and cleared on pool alive/dead.
        /// RefillLastBarHelper in GunAmmoUI uses it to find the bar to partially fill.
        /// </summary>
        public bool filled;

        /// <summary>
        /// Kills tweens before resetting colours so that a running fade cannot overwrite the
        /// restored values. It also undoes any scale left by pooling.
        /// </summary>
        public void Reset()
        {
            tintOverlay.DOKill();
            tintOverlay.color = new Color(1f, 1f, 1f, 0f);
            RestoreFillReloadColor();
            shineOverlay.gameObject.SetActive(false);
            shineOverlay.DOKill();

            transform.localScale = new Vector3(1f, 1f, 1f);
        }

        // To be called only when the gun's clip itself is being reloaded
        public void SetClipReloadFillReloadColor()
        {
            // Both colours get the reloading opacity here, so even a full bar looks dimmed until
            // RestoreFillReloadColor runs.
            fillColor = GameConfig.Instance.gunAmmoConfig.ammoUIClipReloadingColorTint;
            reloadingColor = fillColor;
            reloadingColor.a = GameConfig.Instance.gunAmmoConfig.ammoUIReloadingOpacity;
            fillColor.a = GameConfig.Instance.gunAmmoConfig.ammoUIReloadingOpacity;
        }

        public void RestoreFillReloadColor()
        {
            // Unlike SetClipReloadFillReloadColor, this also writes fillBar.color directly, so the
            // bar changes immediately, not on the next UpdateFill.
            fillColor = new Color(1f, 1f, 1f, 1);
            fillBar.color = fillColor;
            reloadingColor = fillColor;
            reloadingColor.a = GameConfig.Instance.gunAmmoConfig.ammoUIReloadingOpacity;
        }

        /// <summary>
        /// Stops the shine and any running tint tween, then snaps the tint to the deny colour and
        /// fades it out over colorPulseDuration.
        /// </summary>
        public void DenyFiringEffect()
        {
            shineOverlay.gameObject.SetActive(false);
            shineOverlay.DOKill();
            tintOverlay.DOKill();
            Color denyFiringColor = GameConfig.Instance.gunAmmoConfig.ammoUIDenyFiringColorTint;
            tintOverlay.color = denyFiringColor;
            tintOverlay.DOFade(0f, colorPulseDuration);
        }

        public void ShowShine(float fillBarRootWidth)
        {
            // Guard so that repeated ammo updates don't restart a shine that is already looping.
            // Without it the shine would jump back to the start on every refresh.
            if (!DOTween.IsTweening(shineOverlay))
            {
                shineOverlay.gameObject.SetActive(true);
                RectTransform rectTransform = shineOverlay.GetComponent<RectTransform>();
                Vector2 pos = rectTransform.anchoredPosition;
                // Starts one full root width to the left and sweeps to +width. For example, a
                // width of 200 moves from -200 to 200 every shineDuration seconds, with
                // shineInterval seconds of delay.
                pos.x = (-fillBarRootWidth);
                rectTransform.DOKill();
                rectTransform.anchoredPosition = pos;
                rectTransform
                    .DOAnchorPosX(fillBarRootWidth, shineDuration)
                    .SetLoops(-1) // Needed loops to have it keep moving forever
                    .SetDelay(shineInterval);
            }
        }

        /// <summary>
        /// Stops the movement only. The shine object stays active at its current position.
        /// </summary>
        public void HideShine()
        {
            shineOverlay.DOKill();
        }

    }
}
