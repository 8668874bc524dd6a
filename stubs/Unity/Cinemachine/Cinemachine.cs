// Stand-in for Cinemachine: virtual cameras follow their target with their body offset, the brain takes the active one's pose; impulses shake nothing.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Cinemachine
{
    public interface ICinemachineCamera
    {
        int Priority { get; set; }
        Transform Follow { get; set; }
    }

    [Serializable]
    public struct LensSettings
    {
        public float FieldOfView, OrthographicSize;
        public static LensSettings Default => new LensSettings { FieldOfView = 40f, OrthographicSize = 10f };
    }

    public static class CinemachineCore
    {
        [Serializable] public class BrainEvent : UnityEvent<CinemachineBrain> { }

        /// <summary>Raised by each brain after it has moved its camera for the frame.</summary>
        public static BrainEvent CameraUpdatedEvent = new BrainEvent();

        internal static readonly List<CinemachineVirtualCameraBase> activeCameras = new List<CinemachineVirtualCameraBase>();
    }

    public abstract class CinemachineVirtualCameraBase : MonoBehaviour, ICinemachineCamera
    {
        public int m_Priority = 10;
        public Transform m_Follow;

        public int Priority { get => m_Priority; set => m_Priority = value; }
        public Transform Follow { get => m_Follow; set => m_Follow = value; }

        protected virtual void OnEnable() { CinemachineCore.activeCameras.Remove(this); CinemachineCore.activeCameras.Insert(0, this); }
        protected virtual void OnDisable() => CinemachineCore.activeCameras.Remove(this);

        public virtual void ForceCameraPosition(Vector3 pos, Quaternion rot) { transform.position = pos; transform.rotation = rot; }
        internal virtual void UpdateCameraState() { }
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        public LensSettings m_Lens = LensSettings.Default;

        /// <summary>The pipeline stage of that type on this camera, added when it has none yet.</summary>
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase
            => GetComponentInChildren<T>(true) ?? gameObject.AddComponent<T>();

        internal override void UpdateCameraState()
        {
            foreach (var stage in GetComponentsInChildren<CinemachineComponentBase>(true))
                if (stage.enabled) stage.MutateCameraState(this);
        }
    }

    public abstract class CinemachineComponentBase : MonoBehaviour
    {
        internal virtual void MutateCameraState(CinemachineVirtualCamera vcam) { }
    }

    public class CinemachineTransposer : CinemachineComponentBase
    {
        public Vector3 m_FollowOffset = new Vector3(0, 0, -10);
        public float m_XDamping = 1, m_YDamping = 1, m_ZDamping = 1;

        internal override void MutateCameraState(CinemachineVirtualCamera vcam)
        {
            // Jumps straight to the offset with the damping fields ignored, while Cinemachine
            // eases the camera toward it.
            if (vcam.Follow != null) vcam.transform.position = vcam.Follow.position + m_FollowOffset;
        }
    }

    public class CinemachineFramingTransposer : CinemachineComponentBase
    {
        public float m_XDamping = 1, m_YDamping = 1, m_ZDamping = 1;
        public float m_CameraDistance = 10;

        internal override void MutateCameraState(CinemachineVirtualCamera vcam)
        {
            if (vcam.Follow != null) vcam.transform.position = vcam.Follow.position - vcam.transform.forward * m_CameraDistance;
        }
    }

    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase
    {
        public float m_AmplitudeGain = 1, m_FrequencyGain = 1;
    }

    public class CinemachineConfiner : MonoBehaviour
    {
        public float m_Damping;
    }

    /// <summary>Each late update it takes the pose of the enabled virtual camera with the highest priority (the latest enabled on a tie).</summary>
    public class CinemachineBrain : MonoBehaviour
    {
        public ICinemachineCamera ActiveVirtualCamera
        {
            get
            {
                CinemachineVirtualCameraBase best = null;
                foreach (var vcam in CinemachineCore.activeCameras)
                    if (vcam.isActiveAndEnabled && (best == null || vcam.Priority > best.Priority)) best = vcam;
                return best;
            }
        }

        void LateUpdate()
        {
            foreach (var group in FindObjectsOfType<CinemachineTargetGroup>()) group.DoUpdate();
            if (ActiveVirtualCamera is CinemachineVirtualCameraBase active)
            {
                active.UpdateCameraState();
                // The pose is copied at once, with no blend between cameras as Cinemachine makes,
                // and the lens is never applied to the Camera.
                transform.position = active.transform.position;
                transform.rotation = active.transform.rotation;
            }
            CinemachineCore.CameraUpdatedEvent.Invoke(this);
        }
    }

    /// <summary>Its position is the weighted mean of its members' positions.</summary>
    public class CinemachineTargetGroup : MonoBehaviour
    {
        [Serializable]
        public struct Target
        {
            public Transform target;
            public float weight, radius;
        }

        public Target[] m_Targets = new Target[0];

        public void AddMember(Transform t, float weight, float radius)
        {
            if (FindMember(t) >= 0) return;
            Array.Resize(ref m_Targets, m_Targets.Length + 1);
            m_Targets[m_Targets.Length - 1] = new Target { target = t, weight = weight, radius = radius };
        }

        public void RemoveMember(Transform t)
        {
            int index = FindMember(t);
            if (index < 0) return;
            var list = new List<Target>(m_Targets);
            list.RemoveAt(index);
            m_Targets = list.ToArray();
        }

        public int FindMember(Transform t) => Array.FindIndex(m_Targets, m => m.target == t);

        public void DoUpdate()
        {
            Vector3 sum = Vector3.zero;
            float total = 0;
            foreach (var m in m_Targets)
                if (m.target != null && m.weight > 0) { sum += m.target.position * m.weight; total += m.weight; }
            if (total > 0) transform.position = sum / total;
        }
    }

    [Serializable]
    public class CinemachineImpulseDefinition
    {
        [Serializable]
        public struct EnvelopeDefinition
        {
            public float m_AttackTime, m_SustainTime, m_DecayTime;
        }

        public float m_AmplitudeGain = 1, m_FrequencyGain = 1;
        public EnvelopeDefinition m_TimeEnvelope = new EnvelopeDefinition { m_AttackTime = 0, m_SustainTime = 0.2f, m_DecayTime = 0.7f };

        /// <summary>No camera is shaken by the stand-in.</summary>
        public void CreateEvent(Vector3 position, Vector3 velocity) { }
    }

    public sealed class CinemachineImpulseDefinitionPropertyAttribute : PropertyAttribute { }

    public class CinemachineImpulseSource : MonoBehaviour
    {
        public CinemachineImpulseDefinition m_ImpulseDefinition = new CinemachineImpulseDefinition();

        public void GenerateImpulse(Vector3 velocity) => m_ImpulseDefinition.CreateEvent(transform.position, velocity);
    }

    public class CinemachineIndependentImpulseListener : MonoBehaviour { }
}
