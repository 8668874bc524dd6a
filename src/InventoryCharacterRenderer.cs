/*
 * Renders the inventory character with a camera and animator, optionally into a 1000x1000 ARGB32
 * render texture that this object creates and owns. It registers as a tab link listener on the
 * inventory panel entity in Start and unregisters in OnDestroy. It hides the character when the
 * linked tab is None or Options.
 */
using UnityEngine;

public class InventoryCharacterRenderer : MonoBehaviour, IUIInventoryTabLinkListener
{
	public Camera renderCam;
	public Animator animatorRef;
	public CharacterSkin characterSkin;
	public bool createRenderTexture = true;

	private RenderTexture renderTex;

	private void Awake()
	{
		if(!createRenderTexture)
		{
			return;
		}

		// A depth of 0 gives the texture no depth buffer.
		renderTex = new RenderTexture(1000, 1000, 0, RenderTextureFormat.ARGB32);
		renderCam.targetTexture = renderTex;
	}

	private void Start()
	{
		GUIEntity guiEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
		if (guiEntity != null)
		{
			guiEntity.AddUIInventoryTabLinkListener(this);
		}
	}

	private void OnDestroy()
	{
		GUIEntity guiEntity = Contexts.sharedInstance.gUI.inventoryPanelEntity;
		if (guiEntity != null)
		{
			if (guiEntity.hasUIInventoryTabLinkListener)
			{
				guiEntity.RemoveUIInventoryTabLinkListener(this, true);
			}
		}

		if (renderTex != null)
		{
			// The camera's target is cleared before the texture is released and destroyed, so the
			// camera does not keep rendering into a freed texture.
			renderCam.targetTexture = null;
			renderTex.Release();
			Destroy(renderTex);
			renderTex = null;
		}
	}

	private void OnEnable()
	{
		renderCam.enabled = true;
		animatorRef.enabled = true;
	}

	public RenderTexture GetRenderTex()
	{
		// Returns null when createRenderTexture is off.
		return renderTex;
	}

	private void OnDisable()
	{
		renderCam.enabled = false;
		animatorRef.enabled = false;
	}

	public void ToggleVisibility(bool showValue)
	{
		// The camera and animator are switched together, so hidden characters cost neither
		// rendering nor animation.
		renderCam.enabled = showValue;
		animatorRef.enabled = showValue;
	}

	public void OnUIInventoryTabLink(GUIEntity entity, UITabBtn tabBtn)
	{
		bool hideCharacter = tabBtn.tabLink == GenericTabType.None || tabBtn.tabLink == GenericTabType.Options;

		ToggleVisibility(!hideCharacter);
	}
}
