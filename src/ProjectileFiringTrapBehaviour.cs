/*
 * A trap that fires projectiles while its damage phase is active. ActivateDMG plays the active
 * clip and, when the active duration is positive, restarts the firing coroutine and schedules
 * DeactivateDMG after that duration. The coroutine spaces totalShots evenly over the duration,
 * ends once isActive clears, and waits without spending shots while paused. CloneDMGModelSpecs
 * copies the damage model template and writes this trap's prefab, tick time, effects, element,
 * flags and hit VFX into the first projectile.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using ProjectStar;


public class ProjectileFiringTrapBehaviour : BaseTrapBehaviour {
    [Header("[ Projectile Specific ]")]
    [Tooltip("Number of shots fired through the whole active DMG duration")]
    [Min(1)]
    public int totalShots = 1;
    [Tooltip("Emit VFX - to be played at the firing point")]
    public VFXBehaviour EmitVFX;
    public ElementalType elementalType;
    public CombatEventFlags eventFlags;
    public float tickTime;
    public System.Collections.Generic.List<EffectConfigBase> effects;
    public GameObject vfxOnHitTarget;
    public ProjectileBehaviour projectileSpawnTemplate;

    protected override void ActivateDMG() {
        isActive = true;
        SafePlayAnimClipHelper(activeClip);
        if (dmgInfo.dmgActiveDuration > 0) {
            // Stops any earlier firing routine, and every other coroutine on this component,
            // before starting a new one.
            StopAllCoroutines();
            StartCoroutine(FiringRoutine());
            SetTimerInfoHelper(GetLinkedEntity(), DeactivateDMG, dmgInfo.dmgActiveDuration);
        }
    }

    IEnumerator FiringRoutine() {
        // Example: duration 3 and totalShots 3 give an interval of 1, with shots at 1, 2 and 3
        // seconds, the last at the end of the phase. [Min(1)] keeps the inspector value from being
        // zero.
        var interval = dmgInfo.dmgActiveDuration / totalShots;
        var shotCount = 0;
        while (shotCount < totalShots) {
            if (!isActive) {
                yield break;
            }

            if (!isPaused) {
                // isActive and isPaused are checked before the wait, not after it, so a shot still
                // fires when a wait that began while active ends.
                yield return new WaitForSeconds(interval);
                EmitProjectile();
            } else {
                // A paused frame waits without using up a shot.
                yield return null;
                continue;
            }

            ++shotCount;
        }
    }

    void EmitProjectile() {
        if (EmitVFX != null) {
            VFXFactory.CreateVFX(EmitVFX.name, DMGSocket.position);
        }

        // The pooled info is borrowed only for the spawn call and returned right after it.
        var fireInfo = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<AttackEventInfo>();
        fireInfo.Init(DMGEntity);
        var projectiles = damageModel.Spawn(DMGSocket.position, fireInfo);
        AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.ReturnObjToPool(fireInfo);
        foreach (GameObject projectile in projectiles) {
            projectile.transform.localScale = Vector3.one;
        }
    }

	protected override void CloneDMGModelSpecs()
	{
		damageModel = Instantiate(damageModelTemplate);
		var projectileFirer = damageModel as ProjectileFirer;
		// Only the first projectile is configured; with none, the clone is kept unchanged.
		var firstProjectile = projectileFirer.projectiles.FirstOrDefault();
		if (firstProjectile == null)
			return;
		var projectileInfo = firstProjectile.projectileInfo;
		projectileInfo.projectilePrefab = projectileSpawnTemplate.gameObject;
		projectileInfo.tickTime = tickTime;
		// The effects list is replaced, not appended to.
		projectileInfo.onTickInfo.effects.Clear();
		projectileInfo.onTickInfo.effects.AddRange(effects);
		projectileInfo.onTickInfo.elementalType = elementalType;
		// IS_TRAP_DAMAGE is always added to the configured flags.
		projectileInfo.onTickInfo.eventFlags = eventFlags | CombatEventFlags.IS_TRAP_DAMAGE;
        firstProjectile.vfxOnHitTarget = vfxOnHitTarget;
	}

    void Update() {
        BaseTrapUpdateSnapOrientationToStartRot();
    }
}
