/*
 * Detail panel shown next to the upgrade grid that previews the selected item: icon, name,
 * description, level text and gold and crystal costs. Show subscribes to every player's
 * button-selection and selection-confirm entities; each selection either previews a grid cell's
 * item at its next level or fades the content out. Subclasses override UpdateStats and
 * PreviewGridCellContent to supply their stats and cell handling. A coroutine keeps the panel
 * pinned on screen over a world location while it is showing.
 */
using System;
using System.Collections;
using System.Text;
using DG.Tweening;
using ProjectStar.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeStatsPanelBase : UIInventorySubPanel, IPlayerUIButtonSelectionListener, IPlayerUIButtonSelectConfirmListener
{
	[Serializable]
	public class LockInfo
	{
		public CanvasGroup canvasGroup;

		public GameObject lockRootGO;

		public Image lockIcon;
	}

	/// <summary>
	/// When false, Show skips the selection listener, so the preview is not driven by the
	/// highlighted button; the confirm listener is still added.
	/// </summary>
	public bool respondToPlayerUIButtonSelection = true;

	public Image equipmentSprite;

	public TextMeshProUGUI equipmentTitle;

	public TextMeshProUGUI passiveDescription;

	public TextMeshProUGUI costValue;

	[Header("[ Optional ]")]
	public TextMeshProUGUI equipmentLevel;

	public CanvasGroup contentRoot;

	[Header("[ Upgrade Costs ]")]
	public TextMeshProUGUI upgradeCost;

	public TextMeshProUGUI secondaryUpgradeCost;

	public GameObject upgradeCostRoot;

	public GameObject secondaryUpgradeCostRoot;

	public LocationData statsPanelFocusLocationData;

	public RectTransform rootCanvasRectTransform;

	private RectTransform panelRectTransform;

	/// <summary>
	/// Text placed between the current and preview level, as in "Level 3 &lt;header&gt; 4"; leaving
	/// it empty keeps the plain level number.
	/// </summary>
	[TextArea]
	public string levelTextHTMLHeader;

	protected override void Awake()
	{
		base.Awake();
		panelRectTransform = GetComponent<RectTransform>();
	}

	/// <summary>
	/// Exits without moving the panel when the location data, its game entity, the panel transform
	/// or the main camera is missing.
	/// </summary>
	private IEnumerator RefreshPanelPos()
	{
		if (!statsPanelFocusLocationData || Contexts.sharedInstance.game == null || !panelRectTransform)
		{
			yield break;
		}
		GameEntity entityWithLocationData = Contexts.sharedInstance.game.GetEntityWithLocationData(statsPanelFocusLocationData);
		Vector3 targetPos;
		if (entityWithLocationData == null)
		{
			yield break;
		}
		targetPos = entityWithLocationData.locationData.location;
		Camera mainCam = Contexts.sharedInstance.view.cameraRoot.value.mainCam;
		if (!mainCam)
		{
			yield break;
		}
		while (isShowing)
		{
			// Viewport coordinates run 0 to 1, and subtracting half the canvas size turns them
			// into a centred anchored position: on a 1920x1080 canvas, viewport (0.75, 0.5) gives
			// (1440 - 960, 540 - 540) = (480, 0).
			Vector2 vector = mainCam.WorldToViewportPoint(targetPos);
			Vector2 anchoredPosition = new Vector2(vector.x * rootCanvasRectTransform.sizeDelta.x - rootCanvasRectTransform.sizeDelta.x * 0.5f, vector.y * rootCanvasRectTransform.sizeDelta.y - rootCanvasRectTransform.sizeDelta.y * 0.5f);
			panelRectTransform.anchoredPosition = anchoredPosition;
			yield return null;
		}
	}

	public override void Show(UIButton activateBtn)
	{
		base.Show(activateBtn);
		// Content starts faded out until a player selects a cell that has an item.
		ShowEmptyPreview();
		if (respondToPlayerUIButtonSelection)
		{
			foreach (GUIEntity item in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection))
			{
				item.AddPlayerUIButtonSelectionListener(this);
			}
		}
		foreach (GUIEntity item2 in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelectConfirm))
		{
			item2.AddPlayerUIButtonSelectConfirmListener(this);
		}
		StopCoroutine(RefreshPanelPos());
		StartCoroutine(RefreshPanelPos());
	}

	public override void Hide(bool playAnim = true, Action hideAnimCompleted = null)
	{
		base.Hide(playAnim, hideAnimCompleted);
		foreach (GUIEntity item in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelection))
		{
			if (item.hasPlayerUIButtonSelectionListener)
			{
				item.RemovePlayerUIButtonSelectionListener(this);
			}
		}
		foreach (GUIEntity item2 in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.PlayerUIButtonSelectConfirm))
		{
			if (item2.hasPlayerUIButtonSelectConfirmListener)
			{
				item2.RemovePlayerUIButtonSelectConfirmListener(this);
			}
		}
	}

	protected override void HideComplete(Action hideAnimCompleted)
	{
		base.HideComplete(hideAnimCompleted);
		StopCoroutine(RefreshPanelPos());
	}

	public void RefreshItemDisplaySprite(InventoryItemBase item, int previewLevel)
	{
		// The icon is taken at the preview level, so it can show the item's upgraded look.
		equipmentSprite.sprite = item.GetPreviewItemUIIcon(previewLevel);
		equipmentSprite.SetNativeSize();
	}

	public virtual void PreviewItem(InventoryItemBase item, int currLevel, int previewLevel)
	{
		if (contentRoot)
		{
			contentRoot.DOKill();
			// The fade-in uses independent update, so it still plays when the time scale is
			// altered.
			contentRoot.DOFade(1f, 0.3f).SetUpdate(isIndependentUpdate: true);
		}
		RefreshItemDisplaySprite(item, previewLevel);
		equipmentTitle.text = item.GetItemName();
		if (equipmentLevel)
		{
			// Plain level number that the formatted level text below overwrites when
			// levelTextHTMLHeader is set.
			equipmentLevel.text = item.level.ToString();
		}
		passiveDescription.text = item.GetItemDescription(item.level);
		passiveDescription.text = passiveDescription.text.InsertSpriteSheetStatsIconColor();
		UpdateStats(item, currLevel, previewLevel);
		UpdateUpgradeCost(item, previewLevel);
		if (equipmentLevel != null && !string.IsNullOrEmpty(levelTextHTMLHeader))
		{
			StringBuilder stringBuilder = new StringBuilder();
			string text = LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.LEVEL);
			stringBuilder.Append(text);
			stringBuilder.Append(" ");
			stringBuilder.Append((int)item.level);
			// An upgradable item gets "Level 2 <header> 3"; otherwise the translated max-level
			// term in brackets follows, as "Level 5 [Max Level]".
			if (item.CanBeUpgradedTo(previewLevel))
			{
				stringBuilder.Append(" ");
				stringBuilder.Append(levelTextHTMLHeader);
				stringBuilder.Append(" ");
				stringBuilder.Append(previewLevel);
			}
			else
			{
				text = LocalizationTools.TranslateOrDefault(ScriptLocalizedTerms.MAX_LEVEL);
				stringBuilder.Append(" [");
				stringBuilder.Append(text);
				stringBuilder.Append("]");
			}
			equipmentLevel.text = stringBuilder.ToString();
		}
	}

	public virtual void UpdateStats(InventoryItemBase item, int currLevel, int previewLevel)
	{
	}

	public void UpdateUpgradeCost(InventoryItemBase item, int previewLevel)
	{
		// Cost covers every step from the current to the preview level: level 2 previewed at 4
		// asks for the cost of 2 upgrades.
		int count = previewLevel - item.level;
		item.GetItemUpgradeCost(out var goldCost, out var crystalCost, count);
		// Each cost row is shown only when its amount is above zero and the item is not maxed; the
		// text is still written when hidden.
		upgradeCostRoot.SetActive(goldCost > 0 && !item.level.valueIsMaxed);
		upgradeCost.text = goldCost.ToString();
		secondaryUpgradeCostRoot.SetActive(crystalCost > 0 && !item.level.valueIsMaxed);
		secondaryUpgradeCost.text = crystalCost.ToString();
	}

	protected void ShowEmptyPreview()
	{
		if (contentRoot)
		{
			contentRoot.DOKill();
			contentRoot.DOFade(0f, 0.3f);
		}
	}

	public void OnPlayerUIButtonSelection(GUIEntity entity, int playerID, UIButton button, bool isMouseInput)
	{
		// No button, a button without a grid cell, or a cell without an item all clear the
		// preview.
		if (!button)
		{
			ShowEmptyPreview();
		}
		else if (!button.TryGetComponent<UIGridCell>(out var component) || !PreviewGridCellContent(component))
		{
			ShowEmptyPreview();
		}
	}

	protected virtual bool PreviewGridCellContent(UIGridCell UIGridCellRef)
	{
		InventoryItemBase cachedInventoryItem = UIGridCellRef.GetCachedInventoryItem();
		if (cachedInventoryItem != null)
		{
			// The base preview always targets exactly one level above the current one.
			PreviewItem(cachedInventoryItem, cachedInventoryItem.level, cachedInventoryItem.level + 1);
			return true;
		}
		return false;
	}

	public void OnPlayerUIButtonSelectConfirm(GUIEntity entity, int playerID, UIButton button, bool isMouseInput, bool denied)
	{
		// Reacts only to a denied confirm on an equipment cell, and flashes the cost text only
		// when the denial is because the next level is unaffordable.
		if (denied && button && button.TryGetComponent<UpgradeEquipmentGridCell>(out var component))
		{
			InventoryItemBase cachedInventoryItem = component.GetCachedInventoryItem();
			if (cachedInventoryItem != null && !cachedInventoryItem.CanAffordUpgradeAtLevel(cachedInventoryItem.level.currValue + 1))
			{
				UIPanelHelper.ShowCannotAffordCostTextEffect(costValue);
			}
		}
	}
}
