/*
 * Makes the persistent-damage trap a beam that grows from the damage socket along its forward
 * axis. ActivateDMG tweens the length from 0 to maxLength over growthDuration. Each length change
 * moves the line renderer's end point and stretches the spawned dummy's box collider to match.
 * Each frame, Update aligns the dummy with the socket and raycasts for obstacles, cutting the beam
 * short at a hit. DeactivateDMG shrinks the beam to 0 and then marks the dummy inactive.
 */
using DG.Tweening;
using Entitas.Unity;
using ProjectStar;
using UnityEngine;


/// <summary>
/// beam damage traps have the DMG socket as the beam's origin point
/// </summary>
public class BeamDamgeTrapBehaviour : PersistentDamageTrapBehaviour
{
    public LineRenderer beamRenderer;

    [Header(" [ Beam ] ")] [Tooltip("how long does it take to reach max length")] [Range(0, 50)]
    public float growthDuration;

    [Tooltip("how long is the max length of the beam")] [Range(0, 50)]
    public float maxLength;

    public VFXBehaviour endTipCollisionEffect;

    /// <summary>
    /// beamCulled stays set while an obstacle has cut the beam. Once the ray is clear, full length
    /// returns, but only while the beam is active.
    /// </summary>
    private bool beamActive;
    private bool beamCulled;

    private void ValidateGrowthDuration()
    {
        growthDuration = Mathf.Min(growthDuration, dmgInfo.dmgDownTime);
    }

    protected override void ActivateDMG()
    {
        base.ActivateDMG();
        beamActive = true;
        beamCulled = false;
        
        var currBeamLength = 0.0f;

        // The tween carries the instance ID so that ObstacleCheckCull can kill it when an obstacle
        // cuts the beam.
        DOTween.To(() => currBeamLength, x => currBeamLength = x, maxLength,
            growthDuration).OnUpdate(() => { SetBeamLength(currBeamLength); }).SetId(GetInstanceID());
    }

    private void SetBeamLength(float targetValue)
    {
        beamRenderer.SetPosition(1, new Vector3(0, 0, targetValue));

        var dummyEntity = spawnedProjectileDummy.GetSpecificEntity<GameEntity>();

        if (dummyEntity == null)
        {
            return;
        }

        var boxCollider = dummyEntity.collider.value as BoxCollider;

        // The collider spans from the origin to the tip along local z: a length of 10 gives centre
        // z 5 and size z 10.
        boxCollider.center = new Vector3(boxCollider.center.x, boxCollider.center.y, targetValue * 0.5f);
        boxCollider.size = new Vector3(boxCollider.size.x, boxCollider.size.y, targetValue);
    }

    void Update()
    {
        BaseTrapUpdateSnapOrientationToStartRot();

        var dummyEntity = spawnedProjectileDummy.GetSpecificEntity<GameEntity>();

        if (dummyEntity == null || DMGSocket == null)
        {
            return;
        }

        dummyEntity.transform.value.rotation = DMGSocket.transform.rotation;

        ObstacleCheckCull();
    }

    private void ObstacleCheckCull()
    {
        var dummyEntity = spawnedProjectileDummy.GetSpecificEntity<GameEntity>();

        if (dummyEntity == null || DMGSocket == null)
        {
            return;
        }

        var origin = dummyEntity.transform.value;
        var direction = DMGSocket.transform.forward;
        var stepRay = new Ray(origin.position, direction);
        // Only non-trigger colliders on the Default layer within maxLength can block the beam.
        var mask = LayerMask.GetMask("Default");

        if (Physics.Raycast(stepRay, out var hitInfo,
                maxLength,
                mask, QueryTriggerInteraction.Ignore))
        {
            //kill the beam growth tween if needed
            DOTween.Kill(GetInstanceID(), false);
            beamCulled = true;

            if (endTipCollisionEffect != null)
            {
                VFXFactory.CreateVFX(endTipCollisionEffect.name, hitInfo.point);
            }
            
            // The cut length is the straight distance from the dummy's position to the hit point.
            var newBeamLength = Vector3.Distance(hitInfo.point, origin.position);
            SetBeamLength(newBeamLength);
        }
        else if (beamCulled && beamActive)
        {
            // A clear ray restores full length at once, without the growth tween.
            beamCulled = false;
            SetBeamLength(maxLength);
        }
    }


    protected override void DeactivateDMG()
    {
        base.DeactivateDMG();
        beamActive = false;

        var projectileDummyEntity = spawnedProjectileDummy.GetSpecificEntity<GameEntity>();


        if (projectileDummyEntity == null || DMGSocket == null)
        {
            return;
        }

        // The beam shrinks from full length even if an obstacle had cut it, and the dummy is
        // marked inactive only when the shrink completes.
        var currBeamLength = maxLength;
        DOTween.To(() => currBeamLength, x => currBeamLength = x, 0,
                growthDuration)
            .OnUpdate(() => { SetBeamLength(currBeamLength); })
            .OnComplete(() =>
            {
                if (projectileDummyEntity != null)
                {
                    projectileDummyEntity.isInactive = true;
                }
            });
    }
}
