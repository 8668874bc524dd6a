/*
 * Plays a water ripple as four parallel DOTween sequences (scale, rotation, fade, and sprite-label
 * swaps), each reporting to a shared counter when it ends. When the fourth report arrives, the
 * renderers are hidden, the callback registered by Play is dispatched once, and the component
 * disables itself and marks completion. InitialStats resets the counter, the label index,
 * transforms and alpha before each play. The pool hooks toggle enabled and isComplete, and the
 * renderer materials swap between the outdoor and interior materials when the scene type changes.
 */
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.U2D.Animation;

namespace ProjectStar
{
    public class CustomRippleAnimation : VFXBehaviour
    {
        public Sprite[] animationSprites;

        public float[] scales;
        public float[] timings;
        public SpriteRenderer ripple;
        public SpriteRenderer ripple2;
        public SpriteRenderer rippleShadow;
        public SpriteResolver rippleResolver;
        public SpriteResolver rippleShadowResolver;
        
        /// <summary>
        /// Target local rotations; the first two are used in turn for ripple, and the third for
        /// ripple2.
        /// </summary>
        private Vector3[] rotations = new Vector3[3]
        {
            new Vector3(90, 0, -25),
            new Vector3(90, 0, -28),
            new Vector3(0, 0, 140)
        };

        /// <summary>
        /// Labels tried in order inside the ripple sprite categories; index 0 is set at the start
        /// of each play.
        /// </summary>
        private string[] resolverLabels = new string[8]
        {
            "Ripple_01",
            "Ripple_02",
            "Ripple_03",
            "Ripple_04",
            "Ripple_05",
            "Ripple_06",
            "Ripple_07",
            "Ripple_08",
        };


        /// <summary>
        /// Counts finished sequences; four ends one play.
        /// </summary>
        private int tweensComplete = 0;
        
        public void Awake()
        {
            Debug.Log("override awake");
        }

        private void Start()
        {
            
        }

        void Update()
        {
            
        }

        /// <summary>
        /// Scale and rotation each last 0.167 + 0.333 + 0.5833 ≈ 1.083 s and 0.5 + 0.5833 s
        /// respectively. The label sequence lasts 0.5 + 7 × 0.0833 ≈ 1.083 s and the fade 0.5 s, so
        /// completion waits for the longest of the three.
        /// </summary>
        public override void Play(System.Action onCompleteCallback)
        {
            // Must run before the sequences are built so the counter and label index start from
            // zero.
            InitialStats();
            
            Sequence main = DOTween.Sequence();
            
            // scale
            main.Append(ripple.transform.DOScale(0.90644f, 0.167f));
            main.Append(ripple.transform.DOScale(1.2f, 0.333f));
            main.Append(ripple.transform.DOScale(1.3f, 0.5833f)).AppendCallback(() =>
            {
                TweensComplete();
            });
            
            // rotation
            Sequence rotation = DOTween.Sequence();
            
            rotation.Append(ripple.transform.DOLocalRotate(this.rotations[0], 0.5f, RotateMode.Fast));
            rotation.Join(ripple2.transform.DOLocalRotate(this.rotations[2], 0.5f, RotateMode.Fast));
            
            rotation.Append(ripple.transform.DOLocalRotate(this.rotations[1], 0.5833f, RotateMode.Fast)).AppendCallback(() =>
            {
                TweensComplete();         
            });
            
            // fade sprite renderer
            Sequence fade = DOTween.Sequence();
            
            fade.Append(ripple.DOFade(1f, 0.167f));
            fade.Join(ripple2.DOFade(1f, 0.167f));
            fade.Join(rippleShadow.DOFade(1f, 0.167f));

            fade.Append(ripple2.DOFade(0f, 0.333f));
            fade.AppendCallback(() =>
            {
                TweensComplete();
            });
            
            // Eight UpdateResolvers calls move the index from 1 to 8. The shadow is disabled right
            // after the seventh call.
            Sequence resolverSquence = DOTween.Sequence();
            
            // start with ripple 01 ( min )
            resolverSquence.AppendInterval(0.5f);
            resolverSquence.AppendCallback(UpdateResolvers);
            
            resolverSquence.AppendInterval(0.0833f);
            resolverSquence.AppendCallback(UpdateResolvers);
            resolverSquence.AppendInterval(0.0833f);
            resolverSquence.AppendCallback(UpdateResolvers);
            
            resolverSquence.AppendInterval(0.0833f);
            resolverSquence.AppendCallback(UpdateResolvers);
            
            resolverSquence.AppendInterval(0.0833f);
            resolverSquence.AppendCallback(UpdateResolvers);
            
            resolverSquence.AppendInterval(0.0833f);
            resolverSquence.AppendCallback(UpdateResolvers);
            
            resolverSquence.AppendInterval(0.0833f);
            resolverSquence.AppendCallback(UpdateResolvers);
            resolverSquence.AppendCallback(DisableShadow);
            
            resolverSquence.AppendInterval(0.0833f);
            resolverSquence.AppendCallback(UpdateResolvers);
            
            resolverSquence.AppendCallback(() =>
            {
                TweensComplete();
            });

            // The materials are reassigned only when the scene's overworld flag differs from the
            // cached one, so repeated plays in the same scene skip the swap.
            if (data.SwapMaterialInCave)
            {
                if (Contexts.sharedInstance.world.hasSceneController)
                {
                    var scene = Contexts.sharedInstance.world.sceneController.value;

                    Material targetMat =
                        scene.sceneData.isOverworld
                            ? AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.outdoor
                            : AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.interior;
                    
                    if (isOverworld != scene.sceneData.isOverworld)
                    {
                        ripple2.sharedMaterial = rippleShadow.sharedMaterial = ripple.sharedMaterial = targetMat;
                        isOverworld = scene.sceneData.isOverworld;
                    }
                }
            }
            
            // Clears listeners left from earlier plays, so only this call's callback is dispatched
            // when the four sequences finish.
            onCompleteCallbacks.RemoveAll(true, true);

            onCompleteCallbacks.AddOnce(onCompleteCallback, false);
        }

        private void InitialStats()
        {
            UpdateSpriteResolver(rippleResolver, "World_WaterRipple", resolverLabels[0]);
            UpdateSpriteResolver(rippleShadowResolver, "World_WaterRippleShadow", resolverLabels[0]);
            
            tweensComplete = 0;
            currentLabelIndex = 0;
            
            ripple.enabled = true;
            ripple2.enabled = true;
            rippleShadow.enabled = true;
            
            
            ripple.transform.localScale = Vector3.one * 0.45f;
            ripple.transform.localRotation = Quaternion.Euler(90, 0, 0);
            ripple2.transform.localRotation = Quaternion.Euler(0, 0, 90);
            
            // Zero-duration fades make all three renderers transparent, so the fade sequence
            // starts from alpha 0.
            ripple.DOFade(0f, 0f);
            ripple2.DOFade(0f, 0f);
            rippleShadow.DOFade(0f, 0f);
        }

        private void DisableShadow()
        {
            rippleShadow.enabled = false;
        }

        private int currentLabelIndex = 0;

        /// <summary>
        /// The ripple label advances through indexes 1 to 7, and the eighth call changes nothing.
        /// The shadow label stops at index 6, so it last shows "Ripple_07".
        /// </summary>
        void UpdateResolvers()
        {
            currentLabelIndex++;

            if (currentLabelIndex < this.resolverLabels.Length)
            {
                this.UpdateSpriteResolver(
                    this.rippleResolver,
                    "World_WaterRipple",
                    this.resolverLabels[currentLabelIndex]
                );
            }

            if (currentLabelIndex < 7)
            {
                this.UpdateSpriteResolver(
                    this.rippleShadowResolver,
                    "World_WaterRippleShadow",
                    this.resolverLabels[currentLabelIndex]
                );
            }
        
        }
        
        private void UpdateSpriteResolver(SpriteResolver resolver, string category, string spriteName) 
        {
            resolver.SetCategoryAndLabel(category, spriteName);
        }

        /// <summary>
        /// With four sequences each calling this once, the block runs once per play. Running it
        /// more often would dispatch to an already emptied relay.
        /// </summary>
        private void TweensComplete()
        {
            tweensComplete++;
            
            Debug.Log("Complete Count " + tweensComplete);
            if (tweensComplete >= 4)
            {
                ripple.enabled = false;
                ripple2.enabled = false;
                rippleShadow.enabled = false;
                
                onCompleteCallbacks.Dispatch();
                
                // remove old callbacks
                onCompleteCallbacks.RemoveAll(true, true);

                enabled = false;
                isComplete = true;
            }
        }

        /// <summary>
        /// Replaces the base pool initialization with only a log message.
        /// </summary>
        public override void OnPoolInit()
        {
            Debug.Log("avoid pool init");
        }

        public override void OnPoolAlive()
        {
            // pop from pool

            isComplete = false;
            enabled = true;
        }

        /// <summary>
        /// Detaches the object and marks it DontDestroyOnLoad, so the pooled instance survives
        /// scene loads.
        /// </summary>
        public override void OnPoolDead()
        {
            // back to pool
            isComplete = true;
            enabled = false;
            transform.SetParent(null);
            DontDestroyOnLoad(gameObject);
        }
    }
}
