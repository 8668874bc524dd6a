/*
 * Adds an alpha fade on the tab's Image to the inventory button animation. A confirmed selection
 * fades the Image to full opacity, and a confirmed deselection fades it back to defaultAlpha. If
 * there is no Image, nothing fades.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ProjectStar.UI
{
    public class UICategoryTabAnim : UIInventoryBtnAnim
    {
        #region property
        public float defaultAlpha = 0.5f;
        #endregion
        #region constructor

        #endregion
        #region method

        public override void PlayDeselectConfirm(GameObject target, Action animCompleteCalback = null)
        {
            if (target.TryGetComponent<Image>(out var image))
            {
                // Killing running tweens on the image first stops an unfinished fade in the
                // opposite direction from competing with this one.
                image.DOKill();
                image.DOFade(defaultAlpha, animDuration)
                    .SetUpdate(ignoreTimeScale);
            }
        }

        public override void PlaySelectConfirm(GameObject target, Action animCompleteCalback = null)
        {
            // The base class's select-confirm behaviour runs before the alpha fade is started.
            base.PlaySelectConfirm(target, animCompleteCalback);

            if (target.TryGetComponent<Image>(out var image)){
                image.DOKill();
                image.DOFade(1f, animDuration)
                    .SetUpdate(ignoreTimeScale);
            }
        }
        #endregion
    }
}
