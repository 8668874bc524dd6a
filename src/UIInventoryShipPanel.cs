/*
 * Shows the grid-line layout that matches the controller manager's player number: the first root
 * for player 1 and the second for any other.
 */
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIInventoryShipPanel : UIInventorySubPanel
{
    public GameObject gridLinesRoot1Player;
    public GameObject gridLinesRoot2Player;

    public override void Show(UIButton activateBtn)
    {
        base.Show(activateBtn);

        var isPlayer1 = ControllerManager.Instance.playerNum == 1;
        gridLinesRoot1Player.SetActive(isPlayer1);
        gridLinesRoot2Player.SetActive(!isPlayer1);
    }
}
