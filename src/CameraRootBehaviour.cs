/*
 * Holds the main camera, UI foreground image, virtual camera, target group and widescreen blocker,
 * and registers itself as the view context's camera root when linked. Each frame it also pushes
 * the transposer's follow offset into the map text material's _CameraTargetOffSet vector.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

public class CameraRootBehaviour : EntitasMono<ViewEntity, ViewContext>
{
    public Camera mainCam;
    //UI
    public Image foregroundImage;

    public CinemachineVirtualCamera virtualCam;
    public CinemachineTargetGroup targetGroup;

    public GameObject wideScreenBlocker;

    public CinemachineTransposer transposer
    {
        // Looked up on every access, so it reflects whatever transposer the virtual camera has at
        // that moment.
        get { return virtualCam.GetCinemachineComponent<CinemachineTransposer>(); }
    }

    private void Awake()
    {
        if (!ProjectStar.Main.ValidateMain())
        {
            Destroy(this.gameObject);
            return;
        }

        wideScreenBlocker.gameObject.SetActive(false);
        SceneZoneVisualHandler.AddMaterialToAdjustedList(AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.mapTextMat);
    }

    private void Start()
    {
     
    }

    private void Update()
    {
        string name = "_CameraTargetOffSet";
        AddressableSingletonScriptableObject<GameConfig>.Instance.globalVisualConfig.mapTextMat.SetVector(name, transposer.m_FollowOffset);
        
    }
    protected override void Link(ViewEntity entity)
    {
        entity.AddCameraRoot(this);
        // The camera root component is added before the preset update, so anything that update
        // reads from the root is already in place.
        CameraHelper.UpdateCameraPreset();
    }

}
