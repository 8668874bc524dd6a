/*
 * Attaches a rendering camera to its view entity, marking whether it is the main one and adding
 * its impulse source and the brain's active virtual camera. The object destroys itself when the
 * main validation fails.
 */
using Cinemachine;
using UnityEngine;

[RequireComponent(typeof(CinemachineIndependentImpulseListener))]
[RequireComponent(typeof(CinemachineImpulseSource))]
public class MainCameraBehaviour : EntitasMono<ViewEntity, ViewContext>
{
    public Camera cam;
    public bool isMainCamera;

    public CinemachineImpulseSource impulseSource;

    private void Awake()
    {
        if (!ProjectStar.Main.ValidateMain())
        {
            Destroy(this.gameObject);
            return;
        }
    }

    protected override void Link(ViewEntity e)
    {
        e.ReplaceCamera(cam);
        e.isMainCamera = isMainCamera;
        e.AddImpulseSource(impulseSource);
        // The as cast stores null when the active virtual camera is not a
        // CinemachineVirtualCamera.
        e.AddVirtualCamera(GetComponent<CinemachineBrain>().ActiveVirtualCamera as CinemachineVirtualCamera);
    }
}
