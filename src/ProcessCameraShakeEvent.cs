/*
 * Turns each camera shake request entity into a Cinemachine impulse on the main camera's impulse
 * source. The request's amplitude gain, frequency gain and attack, sustain and decay times are
 * copied onto the source's impulse definition. The velocity is scaled by the global camera shake
 * intensity, and the request entity is then destroyed so each shake fires once.
 */
using Cinemachine;
using Entitas;

public class ProcessCameraShakeEvent : ReactiveSystem<ViewEntity>
{
    private ViewContext viewContext;

    public ProcessCameraShakeEvent(Contexts contexts) : base(contexts.view)
    {
        viewContext = contexts.view;
    }


    protected override void Execute(System.Collections.Generic.List<ViewEntity> entities)
    {
        foreach (var entity in entities)
        {
            var impulseSource = viewContext.mainCameraEntity.impulseSource.value;
            var impulseDefinition = impulseSource.m_ImpulseDefinition;

            impulseDefinition.m_AmplitudeGain = entity.cameraShake.amplitudeGain;
            impulseDefinition.m_FrequencyGain = entity.cameraShake.frequencyGain;
            impulseDefinition.m_TimeEnvelope.m_AttackTime = entity.cameraShake.attackTime;
            impulseDefinition.m_TimeEnvelope.m_SustainTime = entity.cameraShake.sustainTime;
            impulseDefinition.m_TimeEnvelope.m_DecayTime = entity.cameraShake.decayTime;


            // For example, velocity (0,1,0) at intensity 0.5 produces an impulse of (0,0.5,0); an
            // intensity of 0 produces no movement.
            impulseSource.GenerateImpulse(entity.cameraShake.velocity * viewContext.cameraShakeIntensity.value);

            entity.Destroy();
        }
    }

    protected override bool Filter(ViewEntity entity)
    {
        return entity.hasCameraShake;
    }

    protected override ICollector<ViewEntity> GetTrigger(IContext<ViewEntity> context)
    {
        return context.CreateCollector(ViewMatcher.AllOf(ViewMatcher.CameraShake));
    }
}
