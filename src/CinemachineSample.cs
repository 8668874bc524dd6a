/*
 * Shakes the camera from keyboard input. Space fires a one-off impulse using the inspector
 * amplitude, frequency and duration. Return toggles a flag and starts a coroutine that re-fires
 * the constant-shake definition after each attack-plus-sustain interval. The Perlin stage is
 * zeroed at start so the camera begins without noise.
 */
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class CinemachineSample : MonoBehaviour
{
    public Camera mainCamera;

    public CinemachineVirtualCamera mainVirtualCamera;
    public CinemachineImpulseSource impulseSource;
    public Transform followTargetTransform;

    public bool enableCameraRotation;
    public float rotationSpeed;

	[Header("[ Impulse Shake ]")]
    public float shakeAmplitudeGain;
    public float shakeFrequencyGain;
    public float shakeDuration;

	[Header("[ Constant Shake ]")]
    [CinemachineImpulseDefinitionProperty]
    public CinemachineImpulseDefinition impulseDefinition;
    public float constantShakeAmplitudeGain;
    public float constantShakeFrequencyGain;

    CinemachineBasicMultiChannelPerlin perlin;

    bool isConstantCameraShake = false;
    float lastEventTime;

    void Start()
    {
        perlin = mainVirtualCamera.GetCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
        // Requires the virtual camera to carry a multi-channel Perlin noise stage; without one,
        // perlin is null and these assignments throw.
        perlin.m_AmplitudeGain = 0;
        perlin.m_FrequencyGain = 0;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // The source's definition is overwritten on every press, so inspector edits take
            // effect on the next Space press.
            impulseSource.m_ImpulseDefinition.m_AmplitudeGain = shakeAmplitudeGain;
            impulseSource.m_ImpulseDefinition.m_FrequencyGain = shakeFrequencyGain;
            impulseSource.m_ImpulseDefinition.m_TimeEnvelope.m_SustainTime = shakeDuration;

            // The impulse velocity is the main camera's forward vector, so the shake pushes along
            // the view direction.
            impulseSource.GenerateImpulse(Camera.main.transform.forward);
		}

        if (Input.GetKeyDown(KeyCode.Return))
        {
            // Every press starts a coroutine. When the flag has just turned false, that coroutine
            // exits at once, and the earlier one ends on its next frame.
            isConstantCameraShake = !isConstantCameraShake;
            StartCoroutine(_StartConstantShake());
        }
    }

	/// <summary>
	/// Applies continuous Perlin noise on the virtual camera and also sets the flag that the event
	/// coroutine loops on.
	/// </summary>
	void StartConstantCameraShake(float amplitudeGain, float frequencyGain)
    {
        isConstantCameraShake = true;
        perlin.m_AmplitudeGain = amplitudeGain;
        perlin.m_FrequencyGain = frequencyGain;
    }

    /// <summary>
    /// Clears the flag, which ends any running event coroutine on its next frame, and zeroes both
    /// noise gains.
    /// </summary>
    void StopConstantCameraShake()
    {
        isConstantCameraShake = false;
        perlin.m_AmplitudeGain = 0;
        perlin.m_FrequencyGain = 0;
    }

    IEnumerator _StartConstantShake()
    {
        while (isConstantCameraShake)
        {
            // Example: a 0.1 s attack and 0.5 s sustain give a new event every 0.6 s. The decay
            // time is not included, so one event's decay overlaps the next event's attack.
            float shakeTime = impulseDefinition.m_TimeEnvelope.m_AttackTime + impulseDefinition.m_TimeEnvelope.m_SustainTime;

            // lastEventTime keeps its value across toggles, so after switching back on, no event
            // fires until a full interval has passed since the last one.
            if (Time.time > lastEventTime + shakeTime)
            {
                impulseDefinition.CreateEvent(Camera.main.transform.position, Camera.main.transform.forward);
                lastEventTime = Time.time;
            }

            yield return null;
        }
    }
}
