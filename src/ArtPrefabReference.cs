/*
 * Drives the visual side of a pooled enemy or ship prefab, holding references to its animator,
 * sprite sets, firing points, shadow, foam and VFX spawner. OnEnable caches every child's local
 * transform once, keyed by instance ID, and Reset and OnPoolAlive later write those values back to
 * undo animation drift. OnPoolInit records which renderers start enabled and hides them, and
 * OnPoolAlive shows that same set and restarts the animator. OnPoolDead runs Reset, then hides the
 * set again and disables the animator. The isShip flag splits most steps into a ship branch (mesh
 * renderers, spawn trigger) and an enemy branch (front and back sprite containers, sprite
 * resolvers, particles, foam).
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using Gardaro;
using ProjectStar;
using Sigtrap.Relays;
using UnityEngine.U2D.Animation;

public class ArtPrefabReference : MonoBehaviour, IPoolable, IPoolableOnInit, IPoolableOnDead, IDisableInPool, IPoolableOnAlive
{
    //remember you need to populate this one manually if it is a ship
    public bool isShip;
    public FiringPoint firingPoint;

    public Animator animator;

    //because for certain enemies, states are refected in either front or back facing sprite container
    public GameObject frontFacingSprites;
    public GameObject backFacingSprites;

    public SpriteLibrary[] frontsprites;
    public SpriteLibrary[] backsprites;

    public Transform VFXSpawnPoint;
    
    public SpriteRenderer shadowRenderer;

    /// <summary>
    /// Filled in OnPoolInit with only the sprite renderers enabled at that moment, so renderers
    /// hidden by design stay hidden when the pool hooks toggle visibility.
    /// </summary>
    private List<SpriteRenderer> renderers = new List<SpriteRenderer>();
    /// <summary>
    /// Ship counterpart of renderers: mesh renderers enabled at OnPoolInit, switched on by
    /// OnPoolAlive and Reset and off by OnPoolDead.
    /// </summary>
    private List<MeshRenderer> meshRenderers = new List<MeshRenderer>();
    private Relay _onReturnToPoolRelay = new Relay();

    public Relay onReturnToPoolRelay => _onReturnToPoolRelay;

    public SpriteRenderer[] foam;

    private GameObject shadow;

    public GameObject shipCannonObj;

    private RuntimeAnimatorController cachedAnimatorController;

    public SpawnVFX vfxSpawn;

    /// <summary>
    /// Idea is to save the default states so that when repooling we can quickly return to this state
    /// </summary>
    public struct TransformData
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;

        /// <summary>
        /// Stores local rather than world values, so restoring them puts each child back relative
        /// to its parent wherever the root has moved.
        /// </summary>
        public void PopulateData(Transform to)
        {
            position = to.localPosition;
            rotation = to.localRotation;
            scale = to.localScale;
        }
    }

    /// <summary>
    /// Keyed by each Transform's instance ID and filled only once in OnEnable. Reset and
    /// OnPoolAlive look up every entry of cacheTransforms here, so they need OnEnable to have run
    /// with an animator assigned.
    /// </summary>
    Dictionary<int, TransformData> childTransforms = new Dictionary<int, TransformData>();
    private Vector3 startScale;
    private Transform[] cacheTransforms;
    public SpriteResolver[] spriteResolvers;
    public Animation foamAnimation;
    public ParticleSystem particleSystem;
    Dictionary<int, Color> defaultColor = new Dictionary<int, Color>();

    public List<SpriteRenderer> tintRenderers = new List<SpriteRenderer>();

    protected void OnEnable()
    {
        // Everything in OnEnable, including the one-time transform cache, is skipped when no
        // animator is assigned.
        if(animator != null)
        {

            animator.enabled = true;
            // Ships re-enable their VFX spawner; enemies with a controller restart at the init
            // state from normalized time 0 on layer 0.
            if (isShip == true)
            {
                vfxSpawn.OnEnable();
            }
            else
            {
                if (animator.runtimeAnimatorController != null)
                {
                    animator.Play(AnimatorHash.InitState, 0, 0);
                }

            }

            // Evaluates the animator at zero elapsed time so the state chosen above applies now,
            // then Rebind binds it again to the current hierarchy.
            animator.Update(0);
            animator.Rebind();

        

            // The cache is built only on the first enable; later enables return here, so the saved
            // defaults stay the first captured pose rather than one left by animation.
            if (childTransforms.Count > 0)
            {
                return;
            }

            // Inactive children are included, so hidden sprite parts and containers also get
            // resolvers and saved transforms.
            spriteResolvers = GetComponentsInChildren<SpriteResolver>(true);
            cacheTransforms = GetComponentsInChildren<Transform>(true);
            foreach (var item in cacheTransforms)
            {
                TransformData data = new TransformData();
                data.PopulateData(item);
                childTransforms.Add(item.GetInstanceID(), data);
            }

            TryGetComponent(out vfxSpawn);
        }
    }

    public Vector3 GetFiringPoint()
    {
        // Returns Vector3.zero when there is no main firing point. Otherwise it returns the main
        // point's world position while that point is active in the hierarchy, else the back point:
        // a back-facing enemy with Main hidden fires from the point found under Main_back.
        if (firingPoint.main == null) {
            return Vector3.zero;
        }
        if (firingPoint.main.gameObject.activeInHierarchy) {
            return firingPoint.main.position;
        }
        return firingPoint.back.position;
    }

    void RefreshReferences()
    {

        // Ships use the root object as both facing containers, so facing toggles act on the whole
        // ship.
        if (isShip == true)
        {
            firingPoint.main = EnemyBehaviourHelper.FindTransformChild(transform, "FiringPoint");
            shipCannonObj = EnemyBehaviourHelper.FindTransformChild(transform, "cannon").gameObject;
            animator = GetComponent<Animator>();


            frontFacingSprites = gameObject;
            backFacingSprites = gameObject;
        }
        else
        {

            // Unlike Main_back, the Main child is not null-checked here, so enemy prefabs are
            // expected to have one.
            frontFacingSprites = EnemyBehaviourHelper.FindTransformChild(transform, "Main").gameObject;

            var backT = EnemyBehaviourHelper.FindTransformChild(transform, "Main_back");
            if (backT != null)
            {
                backFacingSprites = backT.gameObject;
                backsprites = backFacingSprites.GetComponentsInChildren<SpriteLibrary>();

                Transform back = EnemyBehaviourHelper.FindTransformChild(backFacingSprites.transform, "FiringPoint");
                if (back != null)
                {
                    firingPoint.back = back;
                }
            }

            frontsprites = frontFacingSprites.GetComponentsInChildren<SpriteLibrary>();

            //multiple firing points are confusing to specify from the code, so just find one firing point from sprite foler and use that
            Transform t = EnemyBehaviourHelper.FindTransformChild(frontFacingSprites.transform, "FiringPoint");
            // A FiringPoint under Main replaces any main firing point set earlier; when none
            // exists, the previous value is kept.
            if (t != null)
            {
                Debug.Log(gameObject.name + "  " + t.position);
                firingPoint.main = t;
            }

            //shadow things.
            var shadowT = EnemyBehaviourHelper.FindTransformChild(transform, "Shadow");
            if (shadowT != null)
            {
                shadow = shadowT.gameObject;
                shadowRenderer = shadow.GetComponent<SpriteRenderer>();

            }

            Transform foamT = EnemyBehaviourHelper.FindTransformChild(transform, "foam");
            // Set to an empty array first, so a missing foam child leaves foam empty rather than
            // null or holding old renderers.
            foam = new SpriteRenderer[0];

            if (foamT != null)
            {
                foam = foamT.GetComponentsInChildren<SpriteRenderer>();
            }

            Transform spawnVFX = EnemyBehaviourHelper.FindTransformChild(transform, "VFXSpawnPoint");

            if (spawnVFX != null)
            {
                VFXSpawnPoint = spawnVFX;
            }
            else
            {
                // Without a VFXSpawnPoint child, effects spawn at the root transform.
                VFXSpawnPoint = gameObject.transform;
            }

            animator = GetComponent<Animator>();
        }

        TryGetComponent(out vfxSpawn);
    }

    void AddRendererTints()
    {
        // Cleared first so repeated calls rebuild the list instead of appending duplicates.
        tintRenderers.Clear();
        // Scans the siblings of the front sprite container, meaning the children of its parent, so
        // frontFacingSprites must have a parent.
        for(int i = 0; i < frontFacingSprites.transform.parent.childCount; i++)
        {
            var child = frontFacingSprites.transform.parent.GetChild(i);
            // Children whose names start with (Shadow, (Twink or (VFX are left out of tinting.
            if(child.name.StartsWith("(Shadow") || child.name.StartsWith("(Twink") || child.name.StartsWith("(VFX"))
            {
                continue;
            }

            foreach(var renderer in child.GetComponentsInChildren<SpriteRenderer>(child))
            {
                tintRenderers.Add(renderer);
            }
        }
    }

    void AddFoamReference()
    {
        // foamAnimation keeps its current value when no Water_Foam child is found.
        Transform foamT = EnemyBehaviourHelper.FindTransformChild(transform, "Water_Foam");

        if (foamT != null)
        {
            foamAnimation = foamT.GetComponent<Animation>();
        }

    }

    protected void OnDisable()
    {
        

        //is a ship so do something different from normal
        if (isShip == false)
        {
            // Enemies go back to front-facing on disable: the back container is hidden if present,
            // the front shown and IsFacingBack set to 0.
            if (backFacingSprites)
            {
                backFacingSprites.SetActive(false);
            }
            frontFacingSprites.SetActive(true);
            animator.SetFloat(AnimatorHash.IsFacingBack, 0);
        }
        else
        {
            vfxSpawn.OnDisable();
        }

        // The init state is replayed only if the object is still active in the hierarchy, as when
        // just this component is disabled.
        if (gameObject.activeInHierarchy)
        {
            if (animator.runtimeAnimatorController != null)
            {
                animator.Play(AnimatorHash.InitState, 0, 0);
            }

            animator.Update(0);
            animator.Update(0);

        }

    }

    public void DisableSpriteResolvers()
    {
        foreach(var resolver in spriteResolvers)
        {
            resolver.enabled = false;
        }
    }

    public void EnableSpriteResolvers()
    {
        foreach (var resolver in spriteResolvers)
        {
            resolver.enabled = true;
        }
    }

    /// <summary>
    /// Some enemies might have more than one sprite sets, so reset back to default
    /// </summary>
    public void Reset()
    {

        // Re-enables the recorded sprite renderers and sets the shadow back to full opacity,
        // undoing any fade.
        foreach (var item in renderers)
        {
            item.enabled = true;
        }

        if (shadowRenderer != null)
        {
            var color = shadowRenderer.color;
            color.a = 1f;

            shadowRenderer.color = color;
        }

        if (isShip == false)
        {
            // Enemies with a particle system only stop it here, while those without one get every
            // cached child transform written back; OnPoolAlive restores transforms in the opposite
            // case.
            if (particleSystem != null)
            {
                particleSystem.Stop();
            }
            else
            {
                foreach (var t in cacheTransforms)
                {
                    TransformData data = childTransforms[t.GetInstanceID()];
                    t.localPosition = data.position;
                    t.localRotation = data.rotation;
                    t.localScale = data.scale;
                }
            }

            if (backFacingSprites)
            {
                backFacingSprites.SetActive(false);
            }
            frontFacingSprites.SetActive(true);
            animator.SetFloat(AnimatorHash.IsFacingBack, 0);

            // Resolvers stay off until OnPoolAlive enables them again.
            foreach (var resolver in spriteResolvers)
            {
                resolver.enabled = false;
            }

            animator.Play(AnimatorHash.InitState, 0, 0);
        }
        else
        {
            // The ship branch clears the die flag and removes the listeners on the despawn
            // behaviour's exit relay, so callbacks from the previous life do not fire on the next
            // one.
            animator.StopPlayback();
            animator.SetBool(AnimatorHash.DieState, false);
            animator.GetBehaviour<PlayerShipDespawnAnimatorStateBehaviour>().onStateExitCallback.RemoveAll(true, true);
            foreach (var m in meshRenderers)
            {
                m.enabled = true;
            }
        }
        

        if (vfxSpawn != null)
        {
            vfxSpawn.OnDisable();
        }

        animator.Update(0);
        animator.Update(0);
        

        // Parks the object at the shared off-camera position while it waits in the pool.
        gameObject.transform.position = GameObjectManager.Instance.offCameraPos;
    }

    public void OnPoolInit()
    {
        //its an enemy ship
        if (!isShip)
        {
            animator.WriteDefaultValues();
            // The enemy animator stays disabled until OnPoolAlive turns it back on.
            animator.enabled = false;

            particleSystem = GetComponentInChildren<ParticleSystem>();
            if(particleSystem != null)
            {
                particleSystem.Stop();
            }

            var allRenderers = GetComponentsInChildren<SpriteRenderer>(true);
            startScale = gameObject.transform.localScale;
            foreach (var item in allRenderers)
            {
                // Only renderers enabled at init are recorded, and then all of them are hidden;
                // OnPoolAlive and OnPoolDead toggle exactly this set.
                if(item.enabled == true)
                {
                    renderers.Add(item);
                }
            }

            foreach (var item in renderers)
            {
                item.enabled = false;
            }


            // spriteResolvers is filled in OnEnable or assigned on the prefab; it must not be null
            // here or the loop throws.
            foreach (var resolver in spriteResolvers)
            {
                resolver.enabled = false;
            }

            if(foamAnimation != null)
            {
                foamAnimation.enabled = false;
            }

        }
        else
        {
            // Ships get FirstSpawn set before the animator is disabled; OnPoolAlive sets it again
            // on each reuse.
            animator.SetTrigger(AnimatorHash.FirstSpawn);
            animator.WriteDefaultValues();
            animator.enabled = false;

            var mesh = GetComponentsInChildren<MeshRenderer>(true);

            foreach (var m in mesh)
            {
                // Same rule as for sprites: only mesh renderers enabled at init are recorded and
                // hidden.
                if (m.enabled == true)
                {
                    meshRenderers.Add(m);
                    m.enabled = false;
                }
            }
        }

        if (vfxSpawn != null)
        {
            vfxSpawn.OnDisable();
        }
    }


    /// <summary>
    /// Use instead of OnDisable because it is creating too much dependencies
    /// </summary>
    public void OnPoolDead()
    {
        // Reset runs first and re-enables the renderers, and the loops below hide them again,
        // leaving the object reset but invisible with its animator disabled.
        Reset();
        animator.WriteDefaultValues();
        animator.enabled = false;

        foreach (var item in renderers)
        {
            item.enabled = false;
        }

        foreach (var item in meshRenderers)
        {
            item.enabled = false;
        }

        if(isShip == false)
        {
            foreach (var resolver in spriteResolvers)
            {
                resolver.enabled = false;
            }

            if (foamAnimation != null)
            {
                foamAnimation.enabled = false;
            }

        }
       
        if (vfxSpawn != null)
        {
            vfxSpawn.OnDisable();
        }

    }

    public void OnPoolAlive()
    {
        foreach (var item in renderers)
        {
            item.enabled = true;
        }

        foreach (var item in meshRenderers)
        {
            item.enabled = true;
        }

        //inefficient but cannot just disable the animator , because that will cause the position to persist?, may be . so repool them all back to default
        if (isShip == false)
        {
            // Enemy transforms are restored here only when a particle system exists, since Reset
            // covers the case without one; ships always restore below.
            if (particleSystem != null)
            {
                foreach (var t in cacheTransforms)
                {
                    TransformData data = childTransforms[t.GetInstanceID()];
                    t.localPosition = data.position;
                    t.localRotation = data.rotation;
                    t.localScale = data.scale;
                }
            }


            foreach (var resolver in spriteResolvers)
            {
                resolver.enabled = true;
            }

            if (foamAnimation != null)
            {
                foamAnimation.enabled = true;
            }

        }

        if (isShip == true)
        {
            foreach (var t in cacheTransforms)
            {
                TransformData data = childTransforms[t.GetInstanceID()];
                t.localPosition = data.position;
                t.localRotation = data.rotation;
                t.localScale = data.scale;
            }
        }

        // The animator comes back on with AlwaysAnimate, so it keeps animating even while its
        // renderers are off-screen.
        animator.enabled = true;
        animator.StopPlayback();
        animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;

        if (isShip == true)
        {
            animator.SetTrigger(AnimatorHash.FirstSpawn);
        }

        if(vfxSpawn != null)
        {
            vfxSpawn.OnEnable();
        }
    }
}
