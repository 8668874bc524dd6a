using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using Entitas;
using Gardaro;
using Sigtrap.Relays;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

namespace ProjectStar
{
    /// <summary>
    /// Represents a linked gun from a player or ship entity
    /// Open for extension in the future to handle different display configurations for other countable items,
    /// e.g. current health being displayed as pips instead of a single continuous bar.
    /// </summary>
    public class GunAmmoUI : EntitasMono<GUIEntity, GUIContext>,
    IPoolable, IPoolableOnDead,
    IUpdatedGunAmmoListener, IGunReloadProgressListener,
    INotEnoughGunAmmoEventListener
    {

        public HorizontalLayoutGroup layoutGroup;
        public GameObject gunAmmoFillBarPrefab;
        public GameObject fillBarRoot;

        // Used for removing the below listeners for an entity on destroy of this UI
        // (e.g. when object is deactivated, listeners can't be removed otherwise)
        private GameEntity gunOwnerCache;
        public float shakeAnimDuration = 0.5f;
        public float fadeOpacity = 0.3f;
        public int defaultNumAmmoDisplay = 5;
        public int layoutGroupPaddingValue;
        public CanvasGroup canvasGroup;

        public Sprite regularAmmoSprite, specialAmmoSprite;

        private List<GunAmmoFillBar> fillBars = new List<GunAmmoFillBar>();

        /// <summary>
        /// Ammo units per bar. For example, with divisor 10 and max ammo 50 there are 5 bars.
        /// Integer division drops remainders, so 55 also gives 5 bars.
        /// </summary>
        private int valueGaugeDivisor = 1;

        #region IPoolable
        GameObject IPoolable.gameObject => gameObject;

        private Relay _onReturnToPoolRelay = new Relay();
        public Relay onReturnToPoolRelay => _onReturnToPoolRelay;

        #endregion
        protected override void Link(GUIEntity entity)
        {
            entity.AddRectTransform(GetComponent<RectTransform>());
        }

        /// <summary>
        /// Divisor must be non-zero; every ammo calculation here divides by it. The owner is cached
        /// so listeners can be removed later even after deactivation.
        /// </summary>
        public void LinkGunOwner(GameEntity gunOwner, int valueGaugeDivisorValue, Vector3 attachOffset)
        {
            GUIEntity entity = UnityEntitasHelper.GetSpecificEntity<GUIEntity>(this.gameObject);
            entity.ReplaceGunAmmoUI(this, gunOwner);
            entity.ReplaceGameEntityId(gunOwner.id.value);
            entity.ReplacePositionAttach(gunOwner.transform.value, new Vector3(attachOffset.x, attachOffset.y, attachOffset.z));
            valueGaugeDivisor = valueGaugeDivisorValue;
            gunOwnerCache = gunOwner;
        }

        /// <summary>
        /// Does nothing when there is no owner, no reload timer, or the status is none. In those
        /// cases the current alpha stays as it is. Otherwise the UI is full if a gun is equipped
        /// and ranged is active, and faded if not.
        /// </summary>
        public void RefreshShow(GameEntity gunOwner)
        {
            // only show the UI fully if the gun is actively equipped and the ranged weapon is active
            if (gunOwner != null && gunOwner.hasGunReloadTimer && gunOwner.gunReloadTimer.reloadStatus != GunReloadStatus.none)
            {
                bool hasGunWeapon = false;
                foreach (Equipment currEquipment in gunOwner.equippedItems.value.GetEquipmentList())
                {
                    if (currEquipment.itemData.weaponType == WeaponType.GUNS)
                    {
                        hasGunWeapon = true;
                    }
                }
                if (gunOwner.equippedItems.value.activeWeaponType == WeaponCategory.RANGED && hasGunWeapon)
                {
                    Show(0f);
                }
                else
                {
                    ShowAsFaded(0f);
                }
            }
        }

        /// <summary>
        /// Shows the ui by fading it in
        /// </summary>
        /// <param name="fadeDuration">How long the show animation should be</param>
        public void Show(float fadeDuration)
        {
            canvasGroup.DOKill();
            canvasGroup.DOFade(1, fadeDuration);

        }

        public void ShowAsFaded(float fadeDuration)
        {
            canvasGroup.DOKill();
            canvasGroup.DOFade(fadeOpacity, fadeDuration);
        }

        /// <summary>
        /// The first fade uses fadeDuration too, not showDuration. showDuration is only the hold
        /// time before fading out.
        /// </summary>
        public void ShowThenFade(float showDuration, float fadeDuration)
        {
            canvasGroup.DOKill();
            canvasGroup.DOFade(1f, fadeDuration).OnComplete(delegate ()
            {
                canvasGroup.DOFade(0f, fadeDuration).SetDelay(showDuration);
                // Had to specifically hide the shine as the On Complete timing was not right to set
                // shine as hidden after the gun UI itself was hidden. This is mainly for
                // the times when items are picked up when a bullet is stationary,
                // the shine was leftover and thinking it didn't fade.
                fillBars.ForEach((item) => item.HideShine());
            });
        }

        public void Hide(float fadeDuration, float startDelay = 0f)
        {
            canvasGroup.DOKill();
            // SetUpdate(true) lets the fade run independently of Unity's time scale, so it still
            // completes while the game is paused.
            canvasGroup.DOFade(0f, fadeDuration).SetDelay(startDelay).SetUpdate(true);
            // Had to specifically hide the shine as the On Complete timing was not right to set
            // shine as hidden after the gun UI itself was hidden. This is mainly for
            // the times when items are picked up when a bullet is stationary,
            // the shine was leftover and thinking it didn't fade.
            fillBars.ForEach((item) => item.HideShine());
        }

        /// <summary>
        /// Callers pass raw ammo counts; both values are divided by the divisor here. The list is
        /// cleared without despawning, so DestroyGunAmmoFillBars must run first or old bars stay in
        /// the hierarchy.
        /// </summary>
        public void CreateGunAmmoFillBars(int currAmmoCount, int maxAmmoCapacity)
        {
            fillBars.Clear();
            currAmmoCount /= valueGaugeDivisor;
            maxAmmoCapacity /= valueGaugeDivisor;
            for (int i = 0; i < maxAmmoCapacity; i++)
            {
                GameObject fillBarObject = GameObjectManager.Instance.Spawn(gunAmmoFillBarPrefab.name, true, false);
                fillBarObject.transform.SetParent(fillBarRoot.transform);

                GunAmmoFillBar gunAmmoFillBar;
                fillBarObject.TryGetComponent(out gunAmmoFillBar);
                gunAmmoFillBar.Reset();
                gunAmmoFillBar.transform.SetAsLastSibling();

                // Bars below the current count start full and the rest start empty. For example, 3
                // of 5 gives 1,1,1,0,0.
                float percentFilled = i < currAmmoCount ? 1f : 0f;
                gunAmmoFillBar.UpdateFill(percentFilled);
                gunAmmoFillBar.name = "GunAmmoFillBar_" + i;
                fillBars.Add(gunAmmoFillBar);

                Vector3 local = fillBarObject.transform.localPosition;
                // Zeroes z after reparenting. Otherwise the spawned object can keep a depth offset
                // that misaligns it within the canvas.
                local.z = 0;
                fillBarObject.transform.localPosition = local;
            }

            transform.localScale = new Vector3(1f, 1f, 1f);
            // New bars always start hidden. Callers must Show explicitly.
            Hide(0);
            AccountForPaddingToCenterElements(maxAmmoCapacity);
        }

        public void DestroyGunAmmoFillBars()
        {
            foreach (GunAmmoFillBar gunAmmoFillBar in fillBars)
            {
                GameObjectManager.Instance.DespawnNonEntity(gunAmmoFillBar.gameObject);
            }
            fillBars.Clear();
        }

        private void RefreshGunAmmoAndSpecialAmmoVisuals(GameEntity entity)
        {
            if (entity.hasGunAmmo)
            {
                float fillBarRootWidth = GetComponent<RectTransform>().sizeDelta.x;
                int maxAmmoValue = entity.gunAmmo.value.maxValue / valueGaugeDivisor;
                int specialAmmoCount = entity.gunAmmo.specialAmmoCount / valueGaugeDivisor; // Assumes that whole number values are used for ammo count
                // Rebuilds only when the bar count no longer matches the capacity, for example
                // after a clip size upgrade. The current value passes raw because
                // CreateGunAmmoFillBars divides it again.
                if (fillBars.Count != maxAmmoValue)
                {
                    DestroyGunAmmoFillBars();
                    // The raw maximum is passed as well, since CreateGunAmmoFillBars divides it itself.
                    CreateGunAmmoFillBars(entity.gunAmmo.value.currValue, entity.gunAmmo.value.maxValue);
                }

                // Update FillBar Icon to indicate obtaining special ammunition.
                for (int i = 0; i < maxAmmoValue; i++)
                {
                    // Indexes by maxAmmoValue, so fillBars must hold at least that many entries.
                    GunAmmoFillBar gunBar = fillBars[i];
                    bool fillBarHasSpecialAmmo = i < specialAmmoCount;
                    Sprite gunFillBarSprite = i < specialAmmoCount ? specialAmmoSprite : regularAmmoSprite;

                    gunBar.fillBar.sprite = gunFillBarSprite;
                    if (fillBarHasSpecialAmmo)
                    {
                        // Make the shine visible for each Gun Ammo Fill that contains Special Ammo.
                        gunBar.ShowShine(fillBarRootWidth);
                    }
                }
            }
        }

        private void AccountForPaddingToCenterElements(int maxAmmoCapcity)
        {
            // Adjust padding if fewer ammo than the default display count
            if (layoutGroup != null)
            {
                // Each missing bar below defaultNumAmmoDisplay adds layoutGroupPaddingValue on
                // both sides to keep the bars centred. For example, 3 bars against a default of 5
                // with value 10 gives 20 padding on each side.
                int difference = maxAmmoCapcity - defaultNumAmmoDisplay;
                if (difference < 0)
                {
                    int paddingAmt = Mathf.Abs(difference) * layoutGroupPaddingValue;
                    layoutGroup.padding.left = paddingAmt;
                    layoutGroup.padding.right = paddingAmt;
                }
                else
                {
                    layoutGroup.padding.left = 0;
                    layoutGroup.padding.right = 0;
                }
            }
        }

        #region GunAmmoListener

        public void OnUpdatedGunAmmo(GameEntity entity, int prevValue, int newValue,
        int maxValue)
        {
            // Ammo in bar units compared with the cheapest special cost. Ships use their spell
            // costs; everything else needs one bar.
            float gunAmmoConsumptionZero = (float)entity.gunAmmo.value.currValue / valueGaugeDivisor; // Assumes that whole number values are used for ammo count
            float specialAmmoConsumptionZero = 1f;
            if (entity.isShip)
            {
                specialAmmoConsumptionZero = GetShipSpecialAmmoMinAmmoCost();
            }
            bool enoughAmmoForSpecial = gunAmmoConsumptionZero >= specialAmmoConsumptionZero;

            SetGunAmmoFill(newValue, enoughAmmoForSpecial);
            RefreshGunAmmoAndSpecialAmmoVisuals(entity);
        }

        private float GetShipSpecialAmmoMinAmmoCost()
        {
            // Starts at infinity so the first spell always sets the minimum. With no starting
            // spells it stays infinite and special is never affordable.
            float minAmmoCost = Mathf.Infinity;
            foreach (ShipSpellConfig startingShipSpell in GameConfig.Instance.player.shipConfig.startingShipSpells)
            {
                float shipSpellCost = (float)startingShipSpell.GetConfigAtLevel(1).GetUsageCost() / valueGaugeDivisor; // Asumes that whole number values are used for cost upgrade
                if (minAmmoCost > shipSpellCost)
                {
                    minAmmoCost = shipSpellCost;
                }
            }
            return minAmmoCost;
        }

        #endregion

        #region ClipReloadListening
        private void SetGunAmmoFill(int filledCount, bool canGunBeFired)
        {
            // Splits ammo into whole bars plus a remainder. For example, 23 with divisor 10 gives
            // 2 full bars and 0.3 on the third.
            int numBarsFilled = (int)((float)filledCount / (float)valueGaugeDivisor);
            // fractional progress of the bar after the last fully filled one
            float progressOfLastBarFilled = ((float)filledCount / (float)valueGaugeDivisor) - numBarsFilled;
            for (int i = 0; i < fillBars.Count; i++)
            {
                GunAmmoFillBar gunAmmoFillBar = fillBars[i];
                float ammoVal = i < numBarsFilled ? 1f : 0f;
                gunAmmoFillBar.UpdateFill(ammoVal);

                if (!canGunBeFired)
                {
                    gunAmmoFillBar.SetClipReloadFillReloadColor();
                    gunAmmoFillBar.tintOverlay.gameObject.SetActive(true);
                }
                else
                {
                    gunAmmoFillBar.RestoreFillReloadColor();
                    gunAmmoFillBar.tintOverlay.gameObject.SetActive(false);
                }
            }

            // Only a strictly fractional remainder is drawn. An exact multiple leaves the next bar
            // empty.
            if (progressOfLastBarFilled > 0 && progressOfLastBarFilled < 1)
            {
                RefillLastBarHelper(progressOfLastBarFilled);
            }
        }

        public void OnGunClipReloadComplete(Action animComplete)
        {
            fillBars.ForEach(item => item.RestoreFillReloadColor());

            float delayBeforeFadeOfGlow = 0.15f;
            float glowOverFillFadeDuration = 0.12f;
            float fadeFromGlowDuration = 0.12f;
            // All fade-ins are joined so they run in parallel. The callbacks then fill every bar,
            // wait delayBeforeFadeOfGlow, and fade the glow out. animComplete runs only if the
            // sequence completes, not if it is killed.
            Sequence clipReloadCompleteSequence = DOTween.Sequence();
            foreach (GunAmmoFillBar currGunFillBar in fillBars)
            {
                currGunFillBar.tintOverlay.DOKill();
                currGunFillBar.tintOverlay.gameObject.SetActive(true);
                Color originalColor = GameConfig.Instance.gunAmmoConfig.ammoUIClipFullyReloadedColorTint;
                originalColor.a = 0; // start faded, sequence will fade it to full
                currGunFillBar.tintOverlay.color = originalColor;
                // Dims the fill under the glow. The first callback restores it once the glow is
                // fully faded in.
                currGunFillBar.SetClipReloadFillReloadColor();
                clipReloadCompleteSequence.Join(currGunFillBar.tintOverlay.DOFade(1f,
                glowOverFillFadeDuration));
            }

            clipReloadCompleteSequence.AppendCallback(() =>
            {
                foreach (GunAmmoFillBar gunAmmoFillBar in fillBars)
                {
                    gunAmmoFillBar.RestoreFillReloadColor();
                    gunAmmoFillBar.UpdateFill(1f);
                }
            });

            clipReloadCompleteSequence.AppendInterval(delayBeforeFadeOfGlow);
            clipReloadCompleteSequence.AppendCallback(() =>
            {
                foreach (GunAmmoFillBar gunAmmoFillBar in fillBars)
                {
                    gunAmmoFillBar.tintOverlay.DOKill();
                    gunAmmoFillBar.tintOverlay.DOFade(0f, fadeFromGlowDuration);
                }

            });
            clipReloadCompleteSequence.OnComplete(() =>
            {
                animComplete?.Invoke();
            });

        }

        #endregion

        #region GunReloadListener

        // This method serves to handle the progress refills for both regular reloading
        // and mid-reload refills (progress <= 1)
        public void OnGunReloadProgress(GameEntity entity, float progress)
        {
            // no progress, skip updating
            if (progress < 0f)
            {
                return;
            }

            int maxGunFullAmount = entity.gunAmmo.value.maxValue / valueGaugeDivisor;
            // Empty clip: progress covers the whole clip, so it is spread across bars. Otherwise
            // progress applies only to the next empty bar.
            if ((float)entity.gunAmmo.value.currValue / valueGaugeDivisor == 0)
            {
                // Use this section for when a clip starts to visually shows ammo reloading from 0
                if (entity.hasGunReloadTimer)
                {
                    maxGunFullAmount = entity.gunReloadTimer.currReloadingGunMaxAmmo / valueGaugeDivisor;
                }
                // For example, 5 bars at progress 0.5 gives 2.5: two full bars and the third half
                // filled. Zero bars would make this divide by zero.
                float percentPerBar = 1f / maxGunFullAmount;
                float scaleNumber = progress / percentPerBar;
                int numOfBasedFill = (int)scaleNumber;
                float progressInCurrBar = scaleNumber - numOfBasedFill;

                // gun clip UI fill should be gray out when the gun is being reloaded
                fillBars.ForEach((item) => item.SetClipReloadFillReloadColor());

                SetGunAmmoFill(numOfBasedFill * valueGaugeDivisor, false);
                RefillLastBarHelper(progressInCurrBar);
            }
            else
            {
                // Used when gun clip is being refilled from the middle of an existing ammo count
                RefillLastBarHelper(progress);
            }

            // Progress at or above 1 with a full clip restores the normal look on every bar and
            // stops the root shake.
            if (entity.gunAmmo.value.currValue == entity.gunAmmo.value.maxValue && progress >= 1)
            {
                // reset the clip visuals back to normal
                foreach (GunAmmoFillBar gunFillBar in fillBars)
                {
                    gunFillBar.UpdateFill(1);
                    gunFillBar.Reset();
                    fillBarRoot.GetComponent<RectTransform>().DOKill();
                }
            }
        }

        private void RefillLastBarHelper(float progress)
        {
            // Assumes the bars fill left to right. The first unfilled bar is the one currently
            // refilling; if all are filled, nothing changes.
            GunAmmoFillBar firstNonFilledBar = fillBars.Find((item) => !item.filled);
            if (firstNonFilledBar)
            {
                firstNonFilledBar.UpdateFill(progress);
            }
        }

        #endregion
        #region NotEnoughAmmoListener

        // When the zone for gun item pickup is left, but not enough items were retrieved
        // to get an ammo reload, shake the UI
        public void OnNotEnoughGunAmmoEvent(GameEntity entity)
        {
            // Perform shaking animation and color intensify on UI of gun
            RectTransform fillBarsTransform = fillBarRoot.GetComponent<RectTransform>();
            // Completes any earlier shake first so the root returns to its rest position before
            // the new shake starts.
            fillBarsTransform.DOKill(true);
            fillBarsTransform.DOShakeAnchorPos(shakeAnimDuration, 18f, 150);
            foreach (GunAmmoFillBar entry in fillBars)
            {
                entry.DenyFiringEffect();
            }
        }

        #endregion
        public void OnPoolDead()
        {
            RemoveAllGunOwnerListeners();
        }

        /// <summary>
        /// Listeners are removed both on pool dead and on destroy. The cache is nulled after
        /// removal, so the second call does nothing.
        /// </summary>
        protected override void OnDestroy()
        {
            RemoveAllGunOwnerListeners();
            base.OnDestroy();
        }

        private void RemoveAllGunOwnerListeners()
        {
            if (gunOwnerCache != null)
            {
                if (gunOwnerCache.hasUpdatedGunAmmoListener)
                {
                    gunOwnerCache.RemoveUpdatedGunAmmoListener(this);
                }

                if (gunOwnerCache.hasGunReloadProgressListener)
                {
                    gunOwnerCache.RemoveGunReloadProgressListener(this);
                }

                if (gunOwnerCache.hasNotEnoughGunAmmoEventListener)
                {
                    gunOwnerCache.RemoveNotEnoughGunAmmoEventListener(this);
                }

                gunOwnerCache = null;
            }
        }
    }
}
