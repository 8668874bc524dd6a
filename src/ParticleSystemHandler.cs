/*
 * Each Execute, for every entity whose particle-system command has at least one key, moves the
 * shared particle behaviour to the main camera's look-at point. When the behaviour has a camera
 * override, the position becomes that override camera's position plus the main camera's offset to
 * its look-at point, with height forced to 0. A missing behaviour or camera root skips the entity.
 * The keys are only checked for presence here.
 */
using Entitas;
using ProjectStar;
using UnityEngine;

public class ParticleSystemHandler : IExecuteSystem
{
    readonly IGroup<FrameworkEntity> entities;

    public ParticleSystemHandler(Contexts contexts)
    {
        entities = contexts.framework.GetGroup(FrameworkMatcher.ParticleSystemCommand);
    }

    public void Execute()
    {
        foreach (var ent in entities)
        {
            if (ent.particleSystemCommand.targetParticles == null ||
                ent.particleSystemCommand.targetParticles.Length <= 0 )
                continue;
                
            ParticleSystemBehaviour particleSystemBehaviour = Contexts.sharedInstance.framework.particleSystem
                    .particleSystemBehaviour;
            if (particleSystemBehaviour == null) continue;
            var camRoot = Contexts.sharedInstance.view.cameraRoot.value;
            if (camRoot == null) continue;

            Vector3 camLookAt = CameraHelper.GetCamLookAtTargetPos();

            // IF the particle system has a camera override attached, place it relative to that camera
            Vector3 finalPos = camLookAt;
            if (particleSystemBehaviour.attachedCameraOverride != null)
            {
                // Offset from the main camera to its look-at point; for example, a camera at
                // (0,10,-10) looking at (0,0,0) gives (0,-10,10).
                Vector3 offset = camLookAt - camRoot.mainCam.transform.position;
                finalPos = particleSystemBehaviour.attachedCameraOverride.transform.position + offset;
                finalPos.y = 0;

            }
            
            particleSystemBehaviour.transform.position = finalPos;


        }
    }
}
