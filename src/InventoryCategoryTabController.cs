/*
 * Inventory category tab strip that reacts to the NakedPaws game flag: when it is set, the head,
 * body and both weapon tabs are disabled and the trinkets tab becomes the default selection. The
 * ranged weapon tab is also disabled whenever weapon swapping is blocked.
 */
using UnityEngine;

public class InventoryCategoryTabController : UITabController
{
	public UITabBtn headGearTab;
	public UITabBtn bodyGearTab;
	public UITabBtn weapon1Tab;
	public UITabBtn weapon2Tab;
	public UITabBtn trinketsTab;


	protected override void Awake()
	{
		base.Awake();
	}

	public override UIButton GetDefaultButtonSelection()
	{
		if(GameplayHelper.GetMewGameFlags().HasFlag(MewGameFlags.NakedPaws))
		{
			return trinketsTab;
		}
		else
		{
			return defaultButtonSelection;
		}
	}

	public override void Show(UIButton activateBtn)
	{
		base.Show(activateBtn);

		bool isNakedPaws = GameplayHelper.GetMewGameFlags().HasFlag(MewGameFlags.NakedPaws);

		ToggleTabBtnState(headGearTab, !isNakedPaws);
		ToggleTabBtnState(bodyGearTab, !isNakedPaws);
		ToggleTabBtnState(weapon1Tab, !isNakedPaws);
		ToggleTabBtnState(weapon2Tab, !isNakedPaws && !Contexts.sharedInstance.game.isSwapWeaponBlocked);
	}

	/// <summary>
	/// Disabling calls Disable(0), but enabling only restores the canvas alpha to 1 and never calls
	/// Enable. A null button is skipped.
	/// </summary>
	private void ToggleTabBtnState(UITabBtn targetBtn, bool value)
	{
		if (targetBtn != null)
		{
			if (!value)
			{
				targetBtn.Disable(0);
			}
			else
			{
				if (targetBtn.canvasGroup != null)
				{
					targetBtn.canvasGroup.alpha = 1;
				}
			}
		}
	}

	protected override void OnControllerPanelHide()
	{
		// Clears each tab's nextNavigationLink when the panel hides.
		foreach (UITabBtn tabBtn in tabBtns)
		{
			tabBtn.nextNavigationLink = null;
		}
	}
}
