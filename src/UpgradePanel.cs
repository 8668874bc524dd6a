/*
 * Runs one of the full-screen upgrade shops (equipment, magic or magic mirror) selected by
 * panelType. Awake registers the panel on a GUI entity, which later calls find again by panel type
 * to flip its showing status. Show pushes the UI input state, hides player health HUDs, subscribes
 * to UI commands and, once the show animation ends, reveals the matching currency counter and
 * picks the cursor mode. Exit undoes this, waits in real time for the longest sub-panel outro,
 * then HideComplete pops the input state and hides the currency counter. The shared
 * isSinglePlayerUIInteractionMode flag on the GUI context is set on Show and cleared on Hide and
 * Exit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using ProjectStar;
using Rewired;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UpgradePanel : UIControllerPanel, IUICommandListener
{
	public enum UpgradePanelType
	{
		Equipment,
		Magic,
		MagicMirror
	}

	/// <summary>
	/// Copied onto the GUI context in Show; Hide and Exit reset the context flag to false
	/// regardless of this value.
	/// </summary>
	public bool isSinglePlayerUIInteractionMode = true;

	public UpgradePanelType panelType;
	public UITabController categoryTabController;
	public UpgradeConfirmationPanel confirmationPanel;
	public MagicGridController magicGridController;

	[HideInInspector]
	public int activePlayerUserID;

	protected override void Awake()
	{
		base.Awake();
		// The entity carries this panel and its type so GetEntityWithUpgradePanel(panelType) can
		// find it in Show and Hide, and starts with a not-showing status.
		GUIEntity gUIEntity = Contexts.sharedInstance.gUI.CreateEntity();
		gUIEntity.AddUpgradePanel(this, panelType);
		gUIEntity.AddUIPanelDisplayStatus(newIsShowing: false);
		closePanelBtn.OnSelectionConfirmed.AddListener(delegate
		{
			Exit();
		});
		closePanelBtn.OnReselectionConfirmed.AddListener(delegate
		{
			Exit();
		});
		// While the confirmation dialog is open, the category tabs lose focus for all players so
		// input goes only to the dialog; focus is restored when it hides.
		if (confirmationPanel && categoryTabController)
		{
			confirmationPanel.onPanelShow.AddListener(delegate
			{
				categoryTabController.UnFocusAllPlayers();
			});
			confirmationPanel.onPanelHide.AddListener(delegate
			{
				categoryTabController.SetFocusAllPlayers();
			});
		}
	}

	private CollectibleBaseUIBehaviour GetDisplayedCollectibleResource()
	{
		// MagicMirror has no case of its own and falls to the default, so it shows crystals like
		// Magic.
		return panelType switch
		{
			UpgradePanelType.Equipment => Contexts.sharedInstance.gUI.goldUI.value, 
			UpgradePanelType.Magic => Contexts.sharedInstance.gUI.crystalUI.value, 
			_ => Contexts.sharedInstance.gUI.crystalUI.value, 
		};
	}

	public override void Show(UIButton activateBtn = null)
	{
		Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode = isSinglePlayerUIInteractionMode;
		foreach (GameEntity player in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
		{
			PlayerHealthHUD playerHealthHUD = Contexts.sharedInstance.gUI.playerHUD.value.GetPlayerHealthHUD(player.playerId.value);
			if (playerHealthHUD)
			{
				playerHealthHUD.Toggle(showFlag: false);
			}
		}
		// Pushes only when not already in the UI state; HideComplete pops only when the state is
		// UI, keeping pushes and pops paired.
		if (Contexts.sharedInstance.input.GetCurrentInputState() != InputState.UI)
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
		}
		GameplayHelper.SetTimeScale();
		foreach (GameEntity player in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
		{
			Contexts.sharedInstance.gUI.UpdatePlayerUIButtonSelections(player.playerId.value);
			Contexts.sharedInstance.gUI.UpdatePlayerUIButtonSelectionConfirm(player.playerId.value);
		}
		base.Show(activateBtn);
		// AddOnce means this runs for a single show completion; a later Show queues a fresh
		// handler.
		onPanelShowCompleted.AddOnce(delegate
		{
			CollectibleBaseUIBehaviour displayedCollectibleResource = GetDisplayedCollectibleResource();
			if (displayedCollectibleResource)
			{
				displayedCollectibleResource.autoHidePostRollup = false;
				displayedCollectibleResource.Show();
			}
			Contexts.sharedInstance.gUI.playerHUD.value.FadeIn();
			// Stops at the first player whose last active controller is keyboard or mouse, so the
			// cursor shows if any player uses one; a player with no active controller leaves the
			// previous answer unchanged.
			bool usesKeyboardMouse = false;
			foreach (GameEntity player in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
			{
				Controller lastActiveController = ReInput.players.GetPlayer(player.playerId.value).controllers.GetLastActiveController();
				if (lastActiveController != null)
				{
					usesKeyboardMouse = lastActiveController.identifier.controllerType.IsKBM();
					if (usesKeyboardMouse)
					{
						break;
					}
				}
			}
			if (usesKeyboardMouse)
			{
				Contexts.sharedInstance.input.ShowCursor();
			}
			else
			{
				Contexts.sharedInstance.input.HideCursor();
			}
			UpdateCursorStateSystem.ResetCursorState();
			// Without category tabs, every player's selection starts on the first selectable cell
			// of the magic grid.
			if (!categoryTabController && magicGridController)
			{
				UIButton contentFirstSelectableUIButton = magicGridController.GetContentFirstSelectableUIButton();
				if (contentFirstSelectableUIButton)
				{
					foreach (GameEntity player in Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId))
					{
						contentFirstSelectableUIButton.Select(player.playerId.value);
					}
				}
			}
		});
		// The cursor is locked and hidden straight away; the show-completed handler above decides
		// later whether to reveal it.
		Cursor.lockState = CursorLockMode.Locked;
		Contexts.sharedInstance.input.HideCursor();
		GUIEntity entityWithUpgradePanel = Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(panelType);
		entityWithUpgradePanel?.ReplaceUIPanelDisplayStatus(newIsShowing: true);
		Contexts.sharedInstance.gUI.uICommandOwnerEntity.AddUICommandListener(this);
	}

	public override void Hide(bool playAnim = true, Action hideAnimCompleted = null)
	{
		Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode = false;
		base.Hide(playAnim, hideAnimCompleted);
		GUIEntity entityWithUpgradePanel = Contexts.sharedInstance.gUI.GetEntityWithUpgradePanel(panelType);
		entityWithUpgradePanel?.ReplaceUIPanelDisplayStatus(newIsShowing: false);
	}

	protected override void HideComplete(Action hideAnimCompleted)
	{
		base.HideComplete(hideAnimCompleted);
		if (Contexts.sharedInstance.input.GetCurrentInputState() == InputState.UI)
		{
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
		}
		CollectibleBaseUIBehaviour displayedCollectibleResource = GetDisplayedCollectibleResource();
		if (displayedCollectibleResource)
		{
			displayedCollectibleResource.autoHidePostRollup = true;
			displayedCollectibleResource.Hide();
		}
		Cursor.lockState = CursorLockMode.Confined;
	}

	public override void Exit()
	{
		// Exit is refused while any shop of this panel type still has its camera animation
		// running.
		foreach (GameEntity item in Contexts.sharedInstance.game.GetGroup(GameMatcher.ShopInteractable))
		{
			if (item.shopInteractable.value.upgradePanelType == panelType && !item.shopInteractable.value.camAnimDone)
			{
				return;
			}
		}
		Contexts.sharedInstance.gUI.isSinglePlayerUIInteractionMode = false;
		base.Exit();
		GUIEntity uICommandOwnerEntity = Contexts.sharedInstance.gUI.uICommandOwnerEntity;
		// Listener removal is guarded because the owner entity may be null or may no longer have
		// the UI command component.
		if (uICommandOwnerEntity != null && uICommandOwnerEntity.hasUICommand)
		{
			uICommandOwnerEntity.RemoveUICommandListener(this);
		}
		navigationTracker.HideHandIcons();
		CleanupPlayerUIButtonSelections();
		onPanelHide?.Dispatch();
		UIButton[] componentsInChildren = GetComponentsInChildren<UIButton>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].CleanupFlags();
		}
		Contexts.sharedInstance.audio.PlaySound(AddressableSingletonScriptableObject<GameConfig>.Instance.audioConfig.inventoryClose);
		foreach (GUIEntity item2 in Contexts.sharedInstance.gUI.GetGroup(GUIMatcher.UITooltip))
		{
			item2.uITooltip.value.Hide();
		}
		// Waiting on real time keeps the delay independent of the time scale changed in Show;
		// HideComplete then runs after the longest sub-panel animation.
		StartCoroutine(WaitForHideOutroCompletion(GetLongestSubPanelsAnimDuration()));
	}

	private IEnumerator WaitForHideOutroCompletion(float duration)
	{
		yield return new WaitForSecondsRealtime(duration);
		HideComplete(null);
	}

	public void OnUICommand(GUIEntity entity, bool negativeInput, int inputTypeID, GameEntity player, bool isMouseInput, bool repeating)
	{
		// Commands are ignored while the panel is hidden or the confirmation dialog is open, so
		// backtrack closes the dialog first, not the whole panel.
		if (isShowing && (!confirmationPanel || !confirmationPanel.isShowing))
		{
			int iD = 15; // UI backtrack in the game's input action table (see CustomUINavigationTracker)
			if (inputTypeID == iD && CanUIExit())
			{
				Exit();
			}
		}
	}

	private bool CanUIExit()
	{
		// Exit is blocked while any currently shown panel entity carries an equipment award panel.
		foreach (GUIEntity item in Contexts.sharedInstance.gUI.GetEntitiesWithUIPanelDisplayStatus(true))
		{
			if (item.hasEquipmentAwardPanel)
			{
				return false;
			}
		}
		return true;
	}
}
