using DG.Tweening;
using Entitas;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Save slot shown through a raw image fed by a render texture this button owns.
/// </summary>
public class UISaveSlotRender : UIButton
{
    [Header("[ Render through raw image details ]")]
    public RawImage displayRawImage;
    public Color disabledMainSaveColor;
    public RenderTexture renderTexture;

    public int currSaveSlotIndex; // SaveSlot index given by the save manager;

    [SerializeField] private RectTransform iconPlacementRect;

    private bool _greyOut = false;
    public bool GreyOut
    {
        get => _greyOut;
        set
        {
            _greyOut = value;
            displayRawImage.color = (value ? disabledMainSaveColor : Color.white);
        }
    }

    Vector3[] corners = new Vector3[4];
    public override Vector3 GetHandIconSelectionPosition()
    {
        iconPlacementRect.GetComponent<RectTransform>().GetWorldCorners(corners);

        return corners[1];
    }

    protected override void Awake()
    {
        base.Awake();

        // Only in play mode, so edit-mode Awake creates no texture.
        if (!Application.isPlaying)
        {
            return;
        }

        const int RENDER_TEX_WIDTH = 1000;
        const int RENDER_TEX_HEIGHT = 1000;

        renderTexture = new RenderTexture(RENDER_TEX_WIDTH, RENDER_TEX_HEIGHT, 0, RenderTextureFormat.ARGB32);
        displayRawImage.texture = renderTexture;
        displayRawImage.color = Color.white;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        if (renderTexture != null)
        {
            renderTexture.Release();

            // Unhooks the shared save/load camera from this texture before it is destroyed, so it
            // isn't left rendering into a destroyed target.
            if (Contexts.sharedInstance.gUI.hasSaveLoadPanel
                && Contexts.sharedInstance.gUI.saveLoadPanel.value != null)
            {
                var actualSaveSlotRenderCamera = Contexts.sharedInstance.gUI.saveLoadPanel.value.actualSaveSlotRenderCam;

                if (actualSaveSlotRenderCamera && actualSaveSlotRenderCamera.targetTexture == renderTexture)
                {
                    actualSaveSlotRenderCamera.targetTexture = null;
                }
            }

            Destroy(renderTexture);
            // Cleared so a second OnDisable skips the release, and a later re-enable leaves no
            // texture, since it is only made in Awake.
            renderTexture = null;
        }
    }
}
