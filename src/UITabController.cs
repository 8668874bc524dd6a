/*
 * Keeps one confirmed tab among the UITabBtn children, mirrors that choice into the inventory
 * panel entity's tab link, and can let left and right UI commands step between tabs, wrapping at
 * the ends. Awake gathers the child tabs and hooks their confirm events. Every confirm goes
 * through ProcessTabConfirmation, which records currSelectedTabBtn, dispatches
 * OnTabSelectionConfirm and deselects the other tabs. Show resets the current tab to the default
 * selection, and Hide clears it and deselects every tab. OnUICommand acts only while a current tab
 * exists, so a command before Show or after Hide does nothing.
 */
using System;
using System.Collections.Generic;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.UI;

public class UITabController : UIInventorySubPanel, IUICommandListener {
	#region EXPOSED FIELDS
	[Header(" [Tab Panel]")]
	[HideInInspector]
	public List<UITabBtn> tabBtns = new List<UITabBtn>();

	/// <summary>
	/// Snapped back to the default button whenever the controller panel pre-shows or hides.
	/// </summary>
	public UITabFocus UITabFocusRef;
	/// <summary>
	/// Dispatched with the confirmed tab on each confirm or reconfirm, before the other tabs are
	/// cleared.
	/// </summary>
	public Relay<UITabBtn> OnTabSelectionConfirm = new Relay<UITabBtn>();

	/// <summary>
	/// Null until Show or a tab confirmation sets it; OnUICommand ignores input while it is null.
	/// </summary>
	[SerializeField] private UITabBtn currSelectedTabBtn;

	[Tooltip("can we scroll with the scroll buttons mostly UITopLeft UITopRight")] 
	public bool scrollTabQuickKeySelectable;
	#endregion

	/// <summary>
	/// Input type IDs that OnUICommand treats as a step left and a step right.
	/// </summary>
	const int LeftActionID = 33;
	const int RightActionID = 34;

	#region INHERITED FUNCTIONS
	protected override void Awake() {
		base.Awake();

		// Rebuilt from the child hierarchy on each Awake, so tab order follows
		// GetComponentsInChildren order, and wraparound uses the first and last entries of that
		// order.
		tabBtns.Clear();
		tabBtns.AddRange(GetComponentsInChildren<UITabBtn>());
		ListenToTabSelections();

		currSelectedTabBtn = null;

		if(scrollTabQuickKeySelectable) {
			// The UI command listener is registered only while the controller panel is shown;
			// removal on hide is skipped when the owner entity or its listener component is gone.
			controllerPanel.onPanelShow.AddListener(
				() => { Contexts.sharedInstance.gUI.uICommandOwnerEntity.AddUICommandListener(this); }
			);
			controllerPanel.onPanelHide.AddListener(
				()=> {
					GUIEntity uicmdEntity = Contexts.sharedInstance.gUI.uICommandOwnerEntity;
					if(uicmdEntity != null && uicmdEntity.hasUICommandListener) {
						Contexts.sharedInstance.gUI.uICommandOwnerEntity.RemoveUICommandListener(this);
					}
				}
			);
		}
	}

	protected override void OnControllerPanelPreshowInit() {
		base.OnControllerPanelPreshowInit();

		//reset focus display
		UITabFocusRef.ResetPos(GetDefaultButtonSelection());

		//get player inventory id
		if(Contexts.sharedInstance.gUI.hasInventoryUser) {
			int playerInvId = Contexts.sharedInstance.gUI.inventoryUser.playerID;
		}
	}

	protected override void OnControllerPanelHide() {
		base.OnControllerPanelHide();

		//reset focus display
		UITabFocusRef.ResetPos(GetDefaultButtonSelection());
	}
	#endregion

	#region LISTENERS
	/// <summary>
	/// Each lambda captures its own tab local, so a confirm routes the tab that raised it rather
	/// than the last loop value; first confirms and reconfirms take the same path.
	/// </summary>
	void ListenToTabSelections() {
		for(int i=0; i<tabBtns.Count; i++) {
			UITabBtn tab = tabBtns[i];
			tab.OnSelectionConfirmed.AddListener(
				(UIButton targetBtn, int playerID) => { ProcessTabConfirmation(tab); }
			);
			tab.OnReselectionConfirmed.AddListener(
				(UIButton targetBtn, int playerID, bool mouseInput) => { ProcessTabConfirmation(tab); }
			);
		}
	}
	#endregion

	#region METHODS
	void ProcessTabConfirmation(UITabBtn tab) {
		//keep track of the latest selected tab
		currSelectedTabBtn = tab;

		//broadcast public event
		OnTabSelectionConfirm.Dispatch(tab);

		//make sure the others are cleared
		DeselectConfirmOtherTabs(tab);

		//update the tab link for the inventory panel
		Contexts.sharedInstance.gUI.inventoryPanelEntity.ReplaceUIInventoryTabLink(tab);
	}

	/// <summary>
	/// Compares by reference; every tab except the given one gets DeselectConfirm, including tabs
	/// that were never confirmed.
	/// </summary>
	void DeselectConfirmOtherTabs(UITabBtn currSelectedTab) {
		foreach(var item in tabBtns) {
			if(item != currSelectedTab) { item.DeselectConfirm(); }
		}
	}

	public override void Show(UIButton activateBtn) {
		base.Show(activateBtn);

		// The "as" cast yields null if the default button is not a UITabBtn, and that null then
		// reaches the tab link and leaves quick-key scrolling inactive until a tab is confirmed.
		currSelectedTabBtn = GetDefaultButtonSelection() as UITabBtn;

		//update the tab link for the inventory panel
		Contexts.sharedInstance.gUI.inventoryPanelEntity.ReplaceUIInventoryTabLink(currSelectedTabBtn);
	}

	public override void Hide(bool playAnim = true, System.Action hideAnimCompleted = null) {
		base.Hide(playAnim, hideAnimCompleted);

		currSelectedTabBtn = null;

		tabBtns.ForEach(item => { item.DeselectConfirm(); });
	}

	public void OnUICommand(
		GUIEntity entity,
		bool negativeInput,
		int inputTypeID,
		GameEntity player,
		bool isMouseInput,
		bool repeating
	) {
		// Quick-key scrolling needs the feature flag, a current tab, panel focus and navigation
		// that is not halted.
		if(
			!scrollTabQuickKeySelectable
			|| currSelectedTabBtn == null
			|| !inFocus
			|| controllerPanel.navigationTracker.haltNavigation
		) { return; }

		//check for player component
		if(player == null || !player.hasPlayerId) { return; }
		int playerID = player.playerId.value;

		//get the selectable destination
		Selectable destinationSelectable = null;

		switch(inputTypeID) {
			case LeftActionID:
				// When Unity navigation finds no tab from this list and the current tab is the
				// first one, the move wraps to the last tab: with three tabs, left from tabBtns[0]
				// lands on tabBtns[2]. A non-interactable wrap target cancels the move.
				destinationSelectable = currSelectedTabBtn.FindSelectableOnLeft();

				if(!IsDestinationSelectableValid(destinationSelectable) && currSelectedTabBtn == tabBtns[0]) {
					destinationSelectable = tabBtns[tabBtns.Count - 1];
					if(destinationSelectable != null && !destinationSelectable.interactable) {
						destinationSelectable = null;
					}
				}
			break;
			case RightActionID:
				// Mirror of the left case: right from the last tab wraps to tabBtns[0] when
				// navigation finds no valid tab.
				destinationSelectable = currSelectedTabBtn.FindSelectableOnRight();

				if(!IsDestinationSelectableValid(destinationSelectable) && currSelectedTabBtn == tabBtns[tabBtns.Count - 1]) {
					destinationSelectable = tabBtns[0];
					if(destinationSelectable != null && !destinationSelectable.interactable) {
						destinationSelectable = null;
					}
				}
			break;
		}

		//make sure it's valid
		UITabBtn destTabBtn;
		// The destination must be a UITabBtn from this controller's list; anything else, including
		// null, leaves the current tab unchanged.
		if(
			destinationSelectable
			&& destinationSelectable.TryGetComponent(out destTabBtn)
			&& tabBtns.Contains(destTabBtn)
		) {
			destTabBtn.Select(playerID);
			destTabBtn.SelectConfirm(playerID);
			currSelectedTabBtn = destTabBtn;
		}
	}

	/// <summary>
	/// True only for a non-null Selectable whose GameObject carries a UITabBtn that belongs to
	/// tabBtns; a tab outside this controller counts as invalid and so can trigger wraparound.
	/// </summary>
	bool IsDestinationSelectableValid(Selectable destinationSelectable) {
		UITabBtn destTabBtn;
		if(
			destinationSelectable
			&& destinationSelectable.TryGetComponent(out destTabBtn)
			&& tabBtns.Contains(destTabBtn)
		) {
			return true;
		}

		return false;
	}
	#endregion
}
