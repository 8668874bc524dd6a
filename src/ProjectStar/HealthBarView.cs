/*
 * Drives a pooled GUI health bar linked to a GUIEntity. Awake caches the child images and base
 * scales, and OnEnable and OnDisable use them to clear tweens, pulse scale and high-level
 * decorations so a reused instance starts plain. Health-change callbacks look up the linked
 * entity's attached combat agent, turn current health into a 0..1 ratio and pass it to SetFill,
 * which tweens the front and back bars. Fades run as a coroutine that writes white with a lerped
 * alpha to every cached image and the text, and starting a fade stops any running one.
 */
using DG.Tweening;
using Entitas;
using Entitas.Unity;
using Gardaro;
using System;
using System.Collections;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace ProjectStar
{
    public class HealthBarView : EntitasMono<GUIEntity, GUIContext>, IPoolable, ICombatAgentHealthListener
    {
        [HeaderAttribute("[ References ]")]
        public Image                frontBar;
        public Image                backBar;
        public TextMeshProUGUI      textField;
        public bool                 noFollow;
        /// <summary>
        /// Every Image under this object, gathered once in Awake; _Fade recolors all of them and
        /// ContinueFadeIn reads the first, so there must be at least one.
        /// </summary>
        Image[]                     images;

        public Relay onReturnToPoolRelay
        {
            get => _onReturnToPoolRelay;
        }
        //Game object interface
        GameObject IPoolable.gameObject
        {
            get => this.gameObject;
        }

        [HideInInspector]
        public int childIndex;



        public Transform pulseAnimRoot;

        public Image highLevelEnemyHealthBarBorder;
        public float highLevelEnemyHealthBarScale = 1.45f;
        public TextMeshProUGUI highLevelEnemyHealthLevelValue;

        Vector3 originalScale;
        Vector3 pulseRootOriginalScale;

        public CanvasGroup healthBarCanvasGroup;

        Relay _onReturnToPoolRelay  = new Relay();

        protected virtual void Awake()
        {
            images = GetComponentsInChildren<Image>();
            // Captured before any tween runs, because OnEnable, OnDisable and
            // DisplayAsHighLevelEnemy all scale from this value.
            originalScale = transform.localScale;

            if (pulseAnimRoot != null)
            {
                pulseRootOriginalScale = pulseAnimRoot.transform.localScale;
            }
        }
        protected override void Link(GUIEntity guie)
        {
            guie.AddRectTransform(GetComponent<RectTransform>());
            guie.AddHealthBarView(this);
        }


        protected override void OnEnable()
        {
            base.OnEnable();

            // Tweens are killed before the scale reset so a running punch or scale tween cannot
            // overwrite it on the next frame.
            transform.DOKill();

            if (pulseAnimRoot != null)
            {
                pulseAnimRoot.DOKill();
                pulseAnimRoot.localScale = pulseRootOriginalScale;
            }

            transform.localScale = originalScale;

            highLevelEnemyHealthBarBorder?.gameObject.SetActive(false);
            highLevelEnemyHealthLevelValue?.gameObject.SetActive(false);
        }

        void ResetTransform()
        {
            var rect = transform.GetComponent<RectTransform>();
            // Zero offsets put the rect's edges on its anchors; FadeIn calls this before fading up
            // from zero.
            rect.offsetMax = new Vector2(0,0);
            rect.offsetMin = new Vector2(0,0);
        }


        public void DisplayAsHighLevelEnemy(int enemyHealth)
        {
            transform.DOKill();

            if (pulseAnimRoot != null)
            {
                pulseAnimRoot.DOKill();
            }

            if (highLevelEnemyHealthBarBorder != null)
            {
                highLevelEnemyHealthBarBorder.gameObject.SetActive(true);

                // Example: a unit original scale becomes 1.45 on each axis with the default
                // multiplier.
                transform.localScale = originalScale * highLevelEnemyHealthBarScale;

                if (highLevelEnemyHealthLevelValue != null)
                {
                    highLevelEnemyHealthLevelValue.gameObject.SetActive(true);
                    highLevelEnemyHealthLevelValue.text = enemyHealth.ToString();
                }

                if (pulseAnimRoot != null)
                {
                    const int   vibrato = 2;
                    const float elasticity = 15;
                    const float duration = 0.25f;
                    const float delay = 0.8f;
                    // With unit original scale the punch is 1 * 1.45 * 0.25 = 0.3625 per axis.
                    // DOPunchScale takes its duration as the second argument, so each pulse lasts
                    // 0.8 s, and SetLoops(-1) repeats it until a DOKill in OnEnable, OnDisable or
                    // a later call here.
                    var punchScale = originalScale * highLevelEnemyHealthBarScale * duration;
                    pulseAnimRoot.DOPunchScale(punchScale, delay, vibrato, elasticity).SetLoops(-1);
                }
            }
        }

        public void FadeOut(float duration, bool shiftSiblings, Action callback)
        {
            // Stopping every coroutine first means only one fade writes alpha at a time; a fade
            // interrupted this way never invokes its callback.
            StopAllCoroutines();
            StartCoroutine(_Fade(1.0f, 0.0f, duration, shiftSiblings, callback));
        }

        
        public void FadeIn(float duration = 1f)
        {            
            StopAllCoroutines();
            ResetTransform();
            StartCoroutine(_Fade(0.0f, 1.0f, duration, false, null));
        }
        public void ContinueFadeIn(float duration = 1f)
        {            
            StopAllCoroutines();
            var image = images[0];
            // Resumes from the first image's alpha and scales the time by it: alpha 0.4 with
            // duration 1 fades from 0.4 to 1 over 0.4 s, while alpha 0 gives zero duration, which
            // _Fade treats as an instant jump to 1.
            StartCoroutine(_Fade(image.color.a, 1.0f, image.color.a * duration, false, null));
        }  

        public virtual void Show()
        {
            if (healthBarCanvasGroup != null)
            {
                // Show and Hide fade only the canvas group over 0.35 s, apart from the per-image
                // alpha set by _Fade; without a canvas group they do nothing.
                healthBarCanvasGroup.DOFade(1f, 0.35f);
            }
        }

        public virtual void Hide()
        {
            if (healthBarCanvasGroup != null)
            {
                healthBarCanvasGroup.DOFade(0f, 0.35f);
            }
        }

        /// <summary>
        /// Alpha is written before the end check, so the last pass always sets exactly toValue, and
        /// a zero or negative duration starts t at 1 and finishes in one pass. Time is unscaled, so
        /// fades keep running while the time scale is zero.
        /// </summary>
        IEnumerator _Fade(float fromValue, float toValue, float duration, bool shiftSibilings, Action callback)
        {
            // Starting from white means any tint on the images or text is replaced, not just their
            // alpha.
            var color = Color.white;
            float total = duration;
            float elapsed = 0.0f;
            float t = duration > 0.0f ? 0 : 1;

            while (true)
            {
                color.a = Mathf.Lerp(fromValue, toValue, t);
                foreach (var image in images)
                {
                    image.color = color;
                }

                if (textField != null)
                {
                    textField.color = color;
                }

                if (t >= 1.0f)   
                {
                    break;
                }
                elapsed += Time.unscaledDeltaTime;
                t = Mathf.Clamp01(elapsed / total);
                yield return null;
            }
            callback?.Invoke();
        }

        /// <summary>
        /// Runs when the pooled object is deactivated. DOKill(true) completes the pulse before
        /// killing it, then scale and the high-level decorations are restored so the next use gets
        /// a plain bar.
        /// </summary>
        void OnDisable()
        {
            frontBar.DOKill();
            backBar?.DOKill();
            transform.DOKill();
            transform.DOKill();
            if (pulseAnimRoot != null)
            {
                pulseAnimRoot.DOKill(true);
                pulseAnimRoot.localScale = pulseRootOriginalScale;
            }

            transform.localScale = originalScale;

            highLevelEnemyHealthBarBorder?.gameObject.SetActive(false);
            highLevelEnemyHealthLevelValue?.gameObject.SetActive(false);
        }

        public  void SetFill(float fillAmount)
        {
            // Killing first lets rapid calls restart from the current fill. The front bar moves in
            // 0.15 s while the back bar waits 0.4 s, so for a moment it still shows the previous
            // amount.
            frontBar.DOKill();
            backBar?.DOKill();

            frontBar.DOFillAmount(fillAmount, 0.15f);
            backBar?.DOFillAmount(fillAmount, 0.15f).SetDelay(0.4f);
        }

        public  void SetFillImmediate(float fillAmount)
        {
            // Pending tweens are killed so they cannot later overwrite the values set here.
            frontBar.DOKill();
            backBar?.DOKill();

            if (backBar)
            {
                backBar.fillAmount = fillAmount;
            }

            frontBar.fillAmount = fillAmount;
        }

        void TestSetFill(float fillAmount)
        {
            SetFill(fillAmount);
        }


        public void OnCombatAgentHealthChangeBoss(int prevHealth, int currHealth)
        {
            GUIEntity guiEntity;

            // Returns silently when no GUI entity is linked to this object or when it has no
            // attached combat agent.
            if (!UnityEntitasHelper.GetSpecificEntity(this.gameObject, out guiEntity)) return;

            if ( !guiEntity.hasAttachedCombatAgent ) return;

            var ca = guiEntity.attachedCombatAgent.value;

            // InverseLerp clamps to 0..1: a max of 200 and current 50 give 0.25, and a max of zero
            // gives 0.
            float ratio = Mathf.InverseLerp( 0.0f, 
                                             ca.health.maxValue,
                                             currHealth );

            this.SetFill(ratio);
        }

        public void OnCombatAgentHealthChangeShip(int prevHealth, int currHealth)
        {
            OnCombatAgentHealthChangeBoss(prevHealth, currHealth);
        }

        public void OnCombatAgentHealthChangeEnemies(int prevHealth, int currHealth)
        {
            GUIEntity guiEntity;

            if (!UnityEntitasHelper.GetSpecificEntity(this.gameObject, out guiEntity)) return;

            if ( !guiEntity.hasAttachedCombatAgent ) return;

            var ca = guiEntity.attachedCombatAgent.value;
            float ratio = Mathf.InverseLerp(0f, 
                                             ca.health.maxValue,
                                             currHealth);
            // Maps 0..1 onto 0.05..0.98 so enemy bars never look fully empty: 0 becomes 0.05, 0.5
            // becomes 0.515 and 1 becomes 0.98.
            ratio = ratio * 0.93f + 0.05f;
            this.SetFill(ratio);
        }



        /// <summary>
        /// Same ratio as OnCombatAgentHealthChangeBoss, with no remapping.
        /// </summary>
        public void OnCombatAgentHealthChange(int prevHealth, int currHealth)
        {
            GUIEntity guiEntity;

            if (!UnityEntitasHelper.GetSpecificEntity(this.gameObject, out guiEntity)) return;

            if ( !guiEntity.hasAttachedCombatAgent ) return;

            var ca = guiEntity.attachedCombatAgent.value;

            float ratio = Mathf.InverseLerp( 0.0f,
                                             ca.health.maxValue,
                                             currHealth );

            this.SetFill(ratio);
        }
    }
}
