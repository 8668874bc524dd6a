/*
 * Turns animation events on an AoE object into code calls: the cast-hit event dispatches a relay,
 * and the death event tells the linked AoeBehaviour it has despawned. With a VFXData present,
 * enabling applies its rotation, scale and offset, and disabling restores them.
 */
using System;
using ProjectStar;
using Sigtrap.Relays;
using UnityEngine;

public class AoeAnimationEventBehaviour : MonoBehaviour
{
    public AoeBehaviour aoeObject;
    Relay relay = new Relay();

    private Quaternion defaultRotation;
    private Vector3 defaultScale;
    private Vector3 defaultPosition;
    bool modified;

    private VFXData vfx = null;

    public void Awake()
    {
        vfx = gameObject.GetComponent<VFXData>();
    }

    public void AddListener(Action callback)
    {
        relay.AddListener(callback);
    }

    public void Aoe_DoCastHit()
    {
        relay.Dispatch();
    }

    public void OnEnable()
    {
        if (vfx != null)
        {
            // Saving the local values first lets OnDisable undo the offset, so pooled reuse
            // doesn't add vfx.offset twice.
            modified = true;
            defaultRotation = gameObject.transform.localRotation;
            defaultScale = gameObject.transform.localScale;
            defaultPosition = gameObject.transform.localPosition;

            Quaternion rot = VFXFactory.GetRotation(vfx, gameObject);
            gameObject.transform.localScale = VFXFactory.GetScale(vfx, gameObject);
            gameObject.transform.localRotation = rot;
            gameObject.transform.localPosition += vfx.offset;
        }
    }

    public void OnDisable()
    {
        if (modified)
        {
            gameObject.transform.localRotation = defaultRotation;
            gameObject.transform.localScale = defaultScale;
            gameObject.transform.localPosition = defaultPosition;
            modified = false;
        }

        // Listeners are dropped on every disable, so callers must register again with AddListener
        // after each enable.
        relay.RemoveAll();
    }

    public void OnFinishDeathAnim()
    {
        aoeObject.OnFullyDespawned();
    }
}
