/*
 * Main inventory tab strip. Whenever one of its sub panels shows, every tab's right navigation is
 * pointed at that panel's first selectable. Show enables or disables the ship tab from the
 * isShipEnterBlocked flag.
 */
using Sigtrap.Relays;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryMainTabController : UITabController
{
	[Header(" [Specific Tabs] ")]
	public UITabBtn questTab;
	public UITabBtn equipmentTab;
	public UITabBtn spellTab;
	public UITabBtn shipTab;

	public List<UIInventorySubPanel> inventoryGridControllers = new List<UIInventorySubPanel>();

	protected override void Awake()
	{
		base.Awake();

		foreach(UIInventorySubPanel controller in inventoryGridControllers)
		{
			// The foreach variable is fresh on each pass, so each listener links to its own panel.
			controller.onPanelShow.AddListener(() => LinkupWithFirstActiveGridCell(controller));
		}
	}

	public override void Show(UIButton activateBtn)
	{
		base.Show(activateBtn);

		if (shipTab != null)
		{
			if (Contexts.sharedInstance.game.isShipEnterBlocked)
			{
				shipTab.Disable(0);
			}
			else
			{
				shipTab.Enable(0);
			}
		}
	}

	private void LinkupWithFirstActiveGridCell(UIInventorySubPanel controller)
	{
		foreach (UITabBtn tabBtn in tabBtns)
		{
			Navigation navi = tabBtn.navigation;
			navi.selectOnRight = controller.GetContentFirstSelectableUIButton();
			tabBtn.navigation = navi;
		}
	}
}
