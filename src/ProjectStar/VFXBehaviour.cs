/*
 * A pooled visual effect that plays its Animation's single clip once and reports completion. Play
 * or OnPoolAlive starts it. Update watches the clip's normalized time; on reaching 1, it
 * dispatches the completion relay once and disables itself. The pool hooks rewind the clip and
 * switch culling between renderer-based while idle and always-animate while playing. With
 * SwapMaterialInCave set, Play switches child sprite materials between the outdoor and interior
 * configs.
 */
using Sigtrap.Relays;
using System;
using UnityEngine;

namespace ProjectStar {
  [RequireComponent(typeof(VFXData))]
  public class VFXBehaviour : MonoBehaviour, IPoolable, IPoolableOnPreTransformAlive, IPoolableOnAlive, IPoolableOnInit, IPoolableOnDead, IDisableInPool {
    public Relay onCompleteCallbacks = new Relay();
    private Relay _onReturnToPoolRelay = new Relay();

    public Relay onReturnToPoolRelay => _onReturnToPoolRelay;

    public VFXData data;
    public new Animation animation;
    private AnimationState animState;
    public bool alwaysZeroRotation;
    /// <summary>
    /// Tracks which material set the renderers hold; because it starts true, the first swap happens
    /// only when the effect plays in a non-overworld scene.
    /// </summary>
    protected bool isOverworld = true;

    private SpriteRenderer[] renderers;

    public bool isComplete;

    GameObject IPoolable.gameObject => gameObject;

    public void Awake() {
      // Needs the Animation to have a default clip; its state is cached for the completion check
      // in Update.
      this.animState = this.animation[this.animation.clip.name];
      this.animation.cullingType = AnimationCullingType.BasedOnRenderers;
    }

    public virtual void Play(Action onCompleteCallback) {
      enabled = true;
      animation.enabled = true;
      animation.cullingType = AnimationCullingType.AlwaysAnimate;
      if (data.SwapMaterialInCave && Contexts.sharedInstance.world.hasSceneController) { 
        var sc = Contexts.sharedInstance.world.sceneController.value;

        var mat = sc.sceneData.isOverworld ? AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.outdoor : AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.interior;
        if (renderers == null) { 
          renderers = GetComponentsInChildren<SpriteRenderer>(true);
        }

        // Materials are reassigned only when the scene type differs from the one last applied.
        if (isOverworld != sc.sceneData.isOverworld) { 
          foreach (var r in renderers) {
            r.sharedMaterial = mat;
          }
          isOverworld = sc.sceneData.isOverworld;
        }
      }

      // ClampForever holds the last frame instead of stopping, so the state keeps reporting a
      // normalizedTime at or past 1 for Update.
      animation.wrapMode = WrapMode.ClampForever;
      animation.Play();
      // Clearing first keeps only this call's callback.
      onCompleteCallbacks.RemoveAll(true, true);
      onCompleteCallbacks.AddOnce(onCompleteCallback);
    }

    private void Update() {
      // Rotation is held at identity each frame until completion.
      if (!isComplete && alwaysZeroRotation) {
        transform.rotation = Quaternion.identity;
      }
      if (animState.normalizedTime >= 1) {
        onCompleteCallbacks.Dispatch();
        onCompleteCallbacks.RemoveAll(true, true);
        this.enabled = false;

        isComplete = true;
      }
    }

    public void OnPoolPreTransformAlive() { 
      // move it out of the pool group object
      transform.SetParent(null);
    }

    private void LateUpdate() {
      
    }

    private void OnEnable() {
      
    }

    public virtual void OnPoolAlive() {
      isComplete = false;
      animation.Play();
      enabled = true;
      animation.cullingType = AnimationCullingType.AlwaysAnimate;
    }

    /// <summary>
    /// Returns the clip to its first frame, detaches the object from any parent and keeps it across
    /// scene loads while it is pooled.
    /// </summary>
    public virtual void OnPoolDead() {
      isComplete = true;
      animation.Rewind();
      animation.Sample();
      animation.Stop();
      this.enabled = false;
      transform.SetParent(null);
      DontDestroyOnLoad(gameObject);
      animation.cullingType = AnimationCullingType.BasedOnRenderers;
    }

    public virtual void OnPoolInit() {
      this.enabled = false;
      isComplete = false;
      this.animation.Rewind();
      this.animation.Sample();
      this.animation.Stop();
    }
  }
}
