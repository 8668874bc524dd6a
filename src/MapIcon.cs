/*
 * Drives a pooled map marker button. It scales its icon with the map camera zoom and loops an idle
 * pulse. On selection it moves to a priority display root, slides in a description panel and grows
 * to the crosshair size; deselection undoes these steps. Populate must run first to fill
 * mapIconInfoCache from the config table. Until then both scale factors stay 1 and the pulse stays
 * off. Zoom updates arrive through OnMapCameraZoom, which is registered in OnEnable and removed in
 * OnDisable, and siblingIndexCache holds the hierarchy position between Select and Deselect.
 */
using DG.Tweening;
using Gardaro;
using Sigtrap.Relays;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapIcon : UIButton, ProjectStar.IPoolable, IMapCameraZoomListener
{
	public Relay onReturnToPoolRelay { get { return _onReturnToPoolRelay; } }
	private Relay _onReturnToPoolRelay = new Relay();

	[Header("[ Map Icon ]")]

	public Transform displayIconRoot;
	public Image displayIcon;

	public TMPro.TextMeshProUGUI titleText;
	public TMPro.TextMeshProUGUI descriptionText;
	public RectTransform descriptionPanel;
	/// <summary>
	/// Local X position the description panel slides to on intro; the outro and reset return it to
	/// 0.
	/// </summary>
	public float descriptionPanelSlideDistance = 100f;

	public SphereCollider worldCollider;
	public CanvasGroup mapIconCanvasGroup;

	/// <summary>
	/// Null until Populate finds the icon type in the config table; while null, the scale factors
	/// fall back to 1 and Select skips the selected scale.
	/// </summary>
	public MapConfig.MapIconInfo mapIconInfoCache { get; protected set; }
	public MapIconType mapIconTypeCache { get; private set; }

	private CanvasGroup descriptionPanelCanvasGroup;

	/// <summary>
	/// Copied from config in Populate; PulseAnimateIdle returns at once while this is false.
	/// </summary>
	protected bool showPulseAnimIdle;

	/// <summary>
	/// Seconds used by the description panel fade and slide tweens.
	/// </summary>
	private float animDuration = 0.3f;

	/// <summary>
	/// -1 means no saved index. Select saves it only when it is -1, so a second Select keeps the
	/// position from before the first reparenting; Deselect restores it and clears it again.
	/// </summary>
	private int siblingIndexCache = -1;

	protected override void Awake()
	{
		base.Awake();

		// 캐싱
		descriptionPanelCanvasGroup = descriptionPanel.GetComponent<CanvasGroup>();

		// 초기화
		ResetDescriptionPanel();

		// On deselection, the button selection is cleared to null for every player whose focus is
		// on the map panel.
		OnDeselection.AddListener((UIButton uiButton) =>
		{
			foreach (var _playerEntity in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
				if (MapHelper.IsPlayerFocusedOnMapPanel(_playerEntity.playerId.value))
					Contexts.sharedInstance.gUI.UpdatePlayerUIButtonSelections(_playerEntity.playerId.value, null, false);
		});
	}

	public Vector3 GetImageCenterPos()
	{
		return displayIcon.transform.position;
	}

	/// <summary>
	/// The hand icon goes to the screen center rather than onto the icon, e.g. (960, 540, 0) on a
	/// 1920x1080 screen.
	/// </summary>
	public override Vector3 GetHandIconSelectionPosition()
	{
		return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		// Zoom callbacks are registered only when a map camera entity exists; without one the icon
		// keeps its last scale until ShowIcon recomputes it.
		if (Contexts.sharedInstance.view.hasMapCamera)
			Contexts.sharedInstance.view.mapCameraEntity.AddMapCameraZoomListener(this);
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		if (Contexts.sharedInstance.view.hasMapCameraZoom && Contexts.sharedInstance.view.mapCameraEntity.hasMapCameraZoomListener)
			Contexts.sharedInstance.view.mapCameraEntity.RemoveMapCameraZoomListener(this);
	}

	public void ToggleVisibility(bool value)
	{
		// Hides through alpha, so the object stays active; the collider is turned off with it so a
		// hidden icon cannot be hit.
		mapIconCanvasGroup.alpha = value ? 1f : 0f;
		ToggleInteraction(value);
	}

	public void ToggleInteraction(bool value)
	{
		worldCollider.enabled = value;
	}

	/// <summary>
	/// The description panel takes the display icon's Y pivot before that pivot is reset to the
	/// center; reversing the two lines would always copy 0.5.
	/// </summary>
	public void ShowIcon()
	{
		// 피벗 구조를 pivot값까지 트리하게 Root -> Content -> Display로 업데이트
		descriptionPanel.pivot = new Vector2(descriptionPanel.pivot.x, displayIcon.GetComponent<RectTransform>().pivot.y);
		displayIcon.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
		display.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);

		float mapIconScaleFactor, mapIconDescriptionPanelScaleFactor;
		GetMapIconTargetScaleFactor(out mapIconScaleFactor, out mapIconDescriptionPanelScaleFactor);
		// Duration 0 applies the zoom scale at once; the pulse then starts from the new pivot and
		// scale.
		UpdateVisualScale(mapIconScaleFactor, mapIconDescriptionPanelScaleFactor);
		PulseAnimateIdle();
	}

	public void UpdateVisualScale(float mapIconScaleFactor, float mapIconDescriptionPanelScaleFactor, float duration = 0f)
	{
		displayIconRoot.DOKill();
		// The running scale tween is killed first so the new target replaces it; SetUpdate(true)
		// runs on unscaled time, so it still moves while the time scale is 0.
		displayIconRoot.DOScale(mapIconScaleFactor, duration).SetUpdate(true);

		// The description panel is rescaled only while the icon is selected, because it is hidden
		// otherwise.
		if (buttonState == ButtonState.Selected)
		{
			descriptionPanel.transform.DOKill();
			descriptionPanel.transform.DOScale(mapIconDescriptionPanelScaleFactor, duration).SetUpdate(true);
		}
	}

	public void PulseAnimateIdle()
	{
		// 애니메이션 보여주지 않는 경우 리턴
		if (showPulseAnimIdle == false)
			return;

		// 피벗설정
		displayIcon.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0f);

		ResetDisplayIconPulseAnimation();

		const float jumpScaleAmount = 1.3f;
		const float pulseDuration = 0.5f;

		// Both the transform tweens and any earlier sequence tagged with this instance id are
		// killed, so repeated calls do not stack looping pulses.
		displayIcon.transform.DOKill();
		DOTween.Kill(displayIcon.GetInstanceID());

		// One loop: 0.2s wait, 0.5s grow to 1.3, 0.12s hold, 0.5s shrink to 1, 1.5s rest, which is
		// 2.82s in total.
		var sequence = DOTween.Sequence();
		sequence.SetId(displayIcon.GetInstanceID());
		sequence.PrependInterval(0.2f);

		sequence.Append(displayIcon.transform.DOScale(jumpScaleAmount, pulseDuration));

		sequence.AppendInterval(0.12f);
		sequence.Append(displayIcon.transform.DOScale(1f, pulseDuration));

		sequence.AppendInterval(1.5f);

		sequence.SetUpdate(true);
		// -1 loops forever; only a kill by the instance id, as in ResetDisplayIconPulseAnimation,
		// stops it.
		sequence.SetLoops(-1);
	}

	private void GetMapIconTargetScaleFactor(out float mapIconScaleFactor, out float mapIconDescriptionPanelScaleFactor)
	{
		// 맵아이콘 타겟 스케일 계산
		mapIconScaleFactor = 1f;
		mapIconDescriptionPanelScaleFactor = 1f;

		// 맵아이콘 정보 없으면 스케일 1, 1로 리턴
		if (mapIconInfoCache == null)
			return;

		var mapConfig = GameConfig.Instance.mapConfig;
		// Mathf.Lerp clamps this factor to 0..1. For example, with min 0.5, max 1.5 and a factor
		// of 0.25, the result is 0.5 + 0.25 * 1.0 = 0.75.
		float alpha = Contexts.sharedInstance.view.GetMapUITargetZoomFactor();

		// Each icon either uses the global range from config or its own min and max; the
		// description panel below always uses the global range.
		if (mapIconInfoCache.useGlobalScaleValues)
			mapIconScaleFactor = Mathf.Lerp(mapConfig.mapIconGlobalMinScale, mapConfig.mapIconGlobalMaxScale, alpha);
		else
			mapIconScaleFactor = Mathf.Lerp(mapIconInfoCache.minScale, mapIconInfoCache.maxScale, alpha);

		mapIconDescriptionPanelScaleFactor = Mathf.Lerp(mapConfig.mapIconDescriptionPanelGlobalMinScale, mapConfig.mapIconDescriptionPanelGlobalMaxScale, alpha);
	}

	public void HideIcon()
	{
		// Stops the zoom and panel tweens and puts the display icon back at scale 1 with no pulse.
		displayIconRoot.DOKill();
		descriptionPanel.transform.DOKill();

		ResetDisplayIconPulseAnimation();
	}

	public void Vacate()
	{
		// Pool hook: clears the saved sibling index and stops the root and panel tweens, so a
		// reused icon starts with no leftover animation.
		this.siblingIndexCache = -1;

		displayIconRoot.DOKill();
		descriptionPanel.transform.DOKill();
	}

	public virtual void Populate(MapIconType iconType, GameEntity displayOwnerEntity)
	{
		MapConfig.MapIconInfo mapIconInfo;

		// An icon type missing from the table leaves every cached value, sprite and name as it
		// was.
		if (GameConfig.Instance.mapConfig.mapIconInfoTable.TryGetValue(iconType, out mapIconInfo))
		{
			mapIconInfoCache = mapIconInfo;
			mapIconTypeCache = iconType;

			displayIcon.sprite = mapIconInfo.displaySprite;
			name = iconType.ToString() + "Icon";

			prevNavigationLink = Contexts.sharedInstance.gUI.inventoryPanel.value.mapTab;

			// Both texts are hidden first; SetTitle turns the title back on right away, while the
			// description stays hidden until SetDescriptionContent runs.
			titleText?.gameObject.SetActive(false);
			descriptionText?.gameObject.SetActive(false);

			SetTitle(mapIconInfo.defaultLabel, mapIconInfo.defaultLabelTerm);

			// displayIcon 기준으로 피벗 초기화
			var rectDisplayIcon = displayIcon.GetComponent<RectTransform>();
			// Sprite.pivot is in pixels, so dividing by the rect size gives a normalized pivot;
			// for example, pivot (32, 0) in a 64x64 sprite gives (0.5, 0).
			Vector2 displayIconPivot = displayIcon.sprite.pivot / displayIcon.sprite.rect.size;

			rectDisplayIcon.pivot = displayIconPivot;
			displayIconRoot.GetComponent<RectTransform>().pivot = displayIconPivot;

			showPulseAnimIdle = mapIconInfo.showPulseAnimIdle;
		}
	}

	private void SelectionScaleToFitCrosshair()
	{
		transform.DOKill();
		// Tweens the whole icon to the configured selection scale over 0.2s of unscaled time.
		transform.DOScale(GameConfig.Instance.mapConfig.mapIconSelectionScale, 0.2f).SetUpdate(true);
	}

	private void ResetSelectionScale()
	{
		transform.DOKill();
		transform.DOScale(1f, 0.2f).SetUpdate(true);
	}

	public void SetTitle(string displayMessage, string displayMessageTerm)
	{
		if (titleText != null)
		{
			titleText.gameObject.SetActive(true);
			titleText.text = ProjectStar.Localization.LocalizationTools.TranslateOrDefault(displayMessageTerm, displayMessage);
		}
	}

	public void SetDescriptionContent(string displayMessage, string displayMessageTerm)
	{
		if (descriptionText != null)
		{
			descriptionText.gameObject.SetActive(true);
			descriptionText.text = ProjectStar.Localization.LocalizationTools.TranslateOrDefault(displayMessageTerm, displayMessage);
		}
	}

	public override void Select(int playerIndex, bool isMouseInput = false)
	{
		base.Select(playerIndex, isMouseInput);

		// Pivot 원복
		this.displayIcon.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);

		var mapUIWorldSceneController = Contexts.sharedInstance.world.mapUIWorldSceneController.value;

		// Saves the index before SetParent, since reparenting changes it; SetAsLastSibling then
		// draws the icon above its new siblings.
		if (this.siblingIndexCache == -1)
			this.siblingIndexCache = transform.GetSiblingIndex();

		transform.SetParent(mapUIWorldSceneController.mapIconPriorityDisplayRoot.transform);
		transform.SetAsLastSibling();

		PlayDescriptionPanelIntro();
		SelectionScaleToFitCrosshair();
		// The pulse reset sets the icon to scale 1, so the selected scale must be applied after
		// it.
		ResetDisplayIconPulseAnimation();

		if (this.mapIconInfoCache != null)
		{
			float selectedScale = this.mapIconInfoCache.mapIconSelectedScale;
			this.displayIcon.transform.localScale = new Vector3(selectedScale, selectedScale, selectedScale);
		}
	}

	private void ResetDisplayIconPulseAnimation()
	{
		displayIcon.transform.localScale = new Vector3(1f, 1f, 1f);
		displayIcon.transform.DOKill();
		DOTween.Kill(displayIcon.GetInstanceID());
	}

	/// <summary>
	/// Confirm and pointer-down are empty, so neither does anything on a map icon.
	/// </summary>
	public override void SelectConfirm(int playerIndex, bool isMouseInput)
	{
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
	}

	public override void OnPointerEnter(PointerEventData eventData)
	{
		// Hovering first moves map panel focus to the keyboard-and-mouse player; an icon that is
		// already selected skips the base hover handling.
		int selfKBMPlayerID = Gardaro.SingletonMonoBehaviour<ControllerManager>.Instance.GetKBMPlayerID();

		// KBM으로 조종중인 플레이어를 포커스시킨다
		Contexts.sharedInstance.gUI.mapPanel.value.SetFocus(selfKBMPlayerID);

		if (this.buttonState.HasFlag(UIButton.ButtonState.Selected))
			return;

		// 부모로 넘겨줌
		base.OnPointerEnter(eventData);
	}

	public override void OnPointerExit(PointerEventData eventData)
	{
		// overlap된 상황에서 항상 마우스만 unselect 주는것이 아니라, 
		// pointer exit으로 나가면, select 되어있는 (다른) 맵아이콘이 있는지 검사해서

		bool letMousePointerOverlayStay = false;

		// The icon stays put when a non-mouse selection entity points at it, or when it is
		// selected but not by the mouse; then only the mouse selection is cleared, and only if the
		// cursor is on.
		foreach (var selectionEntity in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection))
		{
			if (selectionEntity.playerUIButtonSelection.button == this && !selectionEntity.playerUIButtonSelection.isMouseInput)
				letMousePointerOverlayStay = true;
		}

		if (this.buttonState.HasFlag(UIButton.ButtonState.Selected) && !this.buttonState.HasFlag(UIButton.ButtonState.InteractedByMouse))
		{
			letMousePointerOverlayStay = true;
		}

		if (letMousePointerOverlayStay)
		{
			if (Contexts.sharedInstance.input.cursor.enabled)
				Contexts.sharedInstance.gUI.ReplaceMouseSelectedUIButton(null);

			return;
		}

		// 일반적인 경우에는 부모로 넘겨줌
		base.OnPointerExit(eventData);
	}

	public override void Deselect()
	{
		// Read before base.Deselect so it reflects the state from before the call.
		bool hasBeenSelected = buttonState.HasFlag(ButtonState.Selected);

		base.Deselect();

		// 맵 중앙에 고정된 맵아이콘이 아닌 경우에는
		// 원상복구(원래 부모 배치)
		var mapUIWorldSceneController = Contexts.sharedInstance.world.mapUIWorldSceneController.value;
		// Icon types listed for prioritized display stay under the priority root; all others
		// return to mapIconRoot.
		if (!GameConfig.Instance.mapConfig.mapIconSpritePrioritizedDisplay.Contains(mapIconTypeCache))
			transform.SetParent(mapUIWorldSceneController.mapIconRoot.transform);

		// The outro, scale reset, pulse restart and index restore run only for an icon that was
		// selected, so a plain deselect does not replay them.
		if (hasBeenSelected)
		{
			// 설명창 Outro
			PlayDescriptionPanelOutro();

			ResetSelectionScale();
			PulseAnimateIdle();
			transform.SetSiblingIndex(this.siblingIndexCache);
		}

		this.siblingIndexCache = -1;
	}

	/// <summary>
	/// Returns false only when the previously selected button has a MapIcon component, and true for
	/// null or any other button.
	/// </summary>
	protected override bool AutoUnselectPreviousUponSelect(UIButton prevSelectedBtn)
	{
		if (prevSelectedBtn != null && prevSelectedBtn.GetComponent<MapIcon>())
			return false;
		return true;
	}

	public void PlayDescriptionPanelIntro()
	{
		if (descriptionPanelCanvasGroup != null)
		{
			float translateDistance = this.descriptionPanelSlideDistance;

			// Intro
			descriptionPanel.DOKill(complete: true);
			descriptionPanelCanvasGroup.DOKill();

			descriptionPanelCanvasGroup.DOFade(1f, this.animDuration).SetUpdate(true);

			// Over 0.3s the panel fades to 1 and slides to descriptionPanelSlideDistance with an
			// InBack ease.
			descriptionPanel.DOLocalMoveX(translateDistance, this.animDuration)
				.SetEase(Ease.InBack)
				.SetUpdate(true);


			// 팝업창이 고정된 월드UI 스케일 적용
			float mapIconScaleFactor, mapIconDescriptionPanelScaleFactor;
			GetMapIconTargetScaleFactor(out mapIconScaleFactor, out mapIconDescriptionPanelScaleFactor);

			// The panel scale is set instantly from the current zoom, not tweened.
			descriptionPanel.transform.localScale = new Vector3(mapIconDescriptionPanelScaleFactor, mapIconDescriptionPanelScaleFactor, mapIconDescriptionPanelScaleFactor);
		}
	}

	public void PlayDescriptionPanelOutro()
	{

		if (descriptionPanelCanvasGroup != null)
		{
			// Outro
			descriptionPanel.DOKill(complete: true);
			descriptionPanelCanvasGroup.DOKill();

			descriptionPanelCanvasGroup.DOFade(0f, this.animDuration).SetUpdate(true);

			descriptionPanel.DOLocalMoveX(0f, this.animDuration)
				.SetEase(Ease.InBack)
				.SetUpdate(true);
		}
	}

	public void ResetDescriptionPanel()
	{
		if (descriptionPanelCanvasGroup != null)
		{
			// 알파값을 0으로
			descriptionPanel.DOKill(complete: true);
			descriptionPanelCanvasGroup.DOKill();

			// Sets the hidden state at once, without tweens; the Y anchor position is kept.
			descriptionPanelCanvasGroup.alpha = 0f;

			descriptionPanel.anchoredPosition = new Vector2(0f, descriptionPanel.anchoredPosition.y);
		}
	}

	#region IMapCameraZoomListener implementation

	public void OnMapCameraZoom(ViewEntity entity, float value, int zoomTierIndex)
	{
		// The value and tier arguments are unused; the scale is recomputed from the view's zoom
		// factor and tweened over 0.3s.
		float duration = 0.3f;

		float mapIconScaleFactor, mapIconDescriptionPanelScaleFactor;
		GetMapIconTargetScaleFactor(out mapIconScaleFactor, out mapIconDescriptionPanelScaleFactor);

		UpdateVisualScale(mapIconScaleFactor, mapIconDescriptionPanelScaleFactor, duration);
	}

	#endregion
}
