/*
 * A save slot button that shows, through a RawImage, a render texture it creates itself, and greys
 * that image out on request. During play, Awake makes the texture. OnDisable releases it and
 * detaches the save/load panel's render camera if that camera targets it. OnDestroy destroys the
 * texture object.
 */
using DG.Tweening;
using Entitas;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.UI;

public class UISaveSlotRender : UIButton
{
    [Header("[ Render through raw image details ]")]
    public RawImage displayRawImage;
    public Color disabledMainSaveColor;
    public RenderTexture renderTexture;

    public int currSaveSlotIndex; // SaveSlot index given by the save manager;

    [SerializeField] private RectTransform iconPlacementRect;

    private bool _greyOut = false;
    /// <summary>
    /// Setting GreyOut tints the image with disabledMainSaveColor, or white when cleared. The tint
    /// multiplies the texture's colours.
    /// </summary>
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
    /// <summary>
    /// GetWorldCorners fills bottom-left first, so index 1 is the top-left corner of
    /// iconPlacementRect.
    /// </summary>
    public override Vector3 GetHandIconSelectionPosition()
    {
        iconPlacementRect.GetComponent<RectTransform>().GetWorldCorners(corners);

        return corners[1];
    }

    protected override void Awake()
    {
        base.Awake();

        // Outside play mode no texture is created, so editor-time awakenings leave the image
        // untouched.
        if (!Application.isPlaying)
        {
            return;
        }

        const int RENDER_TEX_WIDTH = 1000;
        const int RENDER_TEX_HEIGHT = 1000;

        // A 1000×1000 ARGB32 target with no depth buffer, since the depth argument is 0.
        renderTexture = new RenderTexture(RENDER_TEX_WIDTH, RENDER_TEX_HEIGHT, 0, RenderTextureFormat.ARGB32);
        displayRawImage.texture = renderTexture;
        displayRawImage.color = Color.white;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        if (renderTexture != null)
        {
            // Release frees the texture's GPU memory, but the object stays assigned to
            // displayRawImage and is destroyed only in OnDestroy.
            renderTexture.Release();

            // Unhooks the shared save/load camera from this texture before it is released, so it
            // isn't left rendering into a released target.
            if (Contexts.sharedInstance.gUI.hasSaveLoadPanel
                && Contexts.sharedInstance.gUI.saveLoadPanel.value != null)
            {
                var actualSaveSlotRenderCamera = Contexts.sharedInstance.gUI.saveLoadPanel.value.actualSaveSlotRenderCam;

                if (actualSaveSlotRenderCamera && actualSaveSlotRenderCamera.targetTexture == renderTexture)
                {
                    actualSaveSlotRenderCamera.targetTexture = null;
                }
            }

        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (renderTexture != null)
        {
            Destroy(renderTexture);
            // Cleared so nothing touches the destroyed texture afterwards.
            renderTexture = null;
        }
    }
}
