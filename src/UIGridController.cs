/*
 * Builds and manages a pooled grid of UIGridCell buttons for one inventory tab, with subclasses
 * supplying the filtered elements and how each one is shown. Show resets old cells and calls
 * CreateGridContent, which spawns one cell per element plus buffer cells. Show then sizes the
 * container to the row count, wires explicit navigation between populated neighbours, and starts
 * the cells' intro animations. Cell selection and confirmation are forwarded through
 * onItemSelection and onItemSelectionConfirmed. A confirmation also unconfirms the player's
 * previous grid cell and refreshes every populated cell. Hide and ResetCells hand all cells back
 * to the pool and empty cellsTable.
 */
using Gardaro;
using ProjectStar;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using System.Linq;
using UnityEngine.UI;
using System;
using Sigtrap.Relays;
using UnityEngine.Rendering;
using DG.Tweening;

public abstract class UIGridController<T> : UIInventorySubPanel
{
    [Header(" [Grid Controller]")]
    public ScrollRect parentScrollRect;
    public GridLayoutGroup gridLayoutGroup;
    public UIGridCell cellPrefab;
    public TextMeshProUGUI customCounterText;

    /// <summary>
    /// Grids with fewer elements than this are padded with buffer cells up to this count (see
    /// CreateGridContent).
    /// </summary>
    public int minDisplayCellCount = 25; // this # will prevent the grid to behave weirdly with few buttons

    public Relay<T, int> onItemSelection = new Relay<T, int>(); // player had highlighted a specific element
    public Relay<UIButton, T, int> onItemSelectionConfirmed = new Relay<UIButton, T, int>(); // player had activated a specific element

    /// <summary>
    /// Holds cells in creation order, content first and then buffers, so index r * totalCol + c
    /// addresses row r, column c.
    /// </summary>
    [HideInInspector] 
    public List<UIGridCell> cellsTable = new List<UIGridCell>(); // row+col

    protected abstract IEnumerable<T> GetFilteredTable(GenericTabType tabLink);
    protected abstract GameEntity GetContentElementOwner(T element);
    protected abstract int GetContentElementTableIndex(T element);
    protected abstract string GetContentElementName(T element);
    protected abstract Sprite GetContentElementSprite(T element);
    protected abstract int GetTotalPossibleGridContent(GenericTabType tabLink);

    public UIGridCell GetSpecificGridCell(InventoryItemBase item)
    {
        // Matching is by reference against each cell's cached item. Null entries are skipped, and
        // the first match wins.
        if(item != null)
        {
            foreach (UIGridCell gridCell in cellsTable)
            {
                if(gridCell != null)
                {
                    var cachedItem = gridCell.GetCachedInventoryItem();
                    if (cachedItem != null && cachedItem == item)
                    {
                        return gridCell;
                    }
                }
            }
        }

        return null;
    }

    #region UIInventorySubPanel
    protected override bool CanShow()
    {
        return true;
    }

    public override UIButton GetContentFirstSelectableUIButton()
    {
        bool cellTableContainCell = cellsTable.Count > 0;
        bool firstCellIsPopulated = cellTableContainCell ? cellsTable[0].isPopulated : false;

        if (cellTableContainCell && firstCellIsPopulated)
        {
            return cellsTable[0];
        }

        return null;
    }

    public override UIButton GetDefaultButtonSelection()
    {
        // Only when the panel has no activation buttons and no explicit default does this fall
        // back to the first cell, and only if that cell is populated. Otherwise the explicit
        // default is returned, which may be null.
        if(activationBtns.Count == 0)
        {
            if (defaultButtonSelection != null)
            {
                return defaultButtonSelection;
            }

            bool cellTableContainCell = cellsTable.Count > 0;
            bool firstCellIsPopulated = cellTableContainCell ? cellsTable[0].isPopulated : false;

            if (cellTableContainCell && firstCellIsPopulated)
            {
                return cellsTable[0];
            }
        }

        return defaultButtonSelection;
    }

    protected override void ReShow(UIButton activateBtn, int playerID, bool isMouseInput)
    {
        base.ReShow(activateBtn, playerID, isMouseInput);
        // A verticalNormalizedPosition of 1 is the top of the scroll view.
        this.parentScrollRect.verticalNormalizedPosition = 1f;
       
        // not mouse input, move the pointer cursor to first cell
        if(isMouseInput)
        {
            return;
        }

        // Buffer cells are never chosen, since only populated cells match.
        var firstCell = this.cellsTable.Find((item) => 
        {
            return item.isPopulated;
        });

        if (firstCell != null)
        {
            firstCell.Select(playerID, false);
        }
    }

    public override void Show(UIButton activateBtn)
    {
        this.isShowing = false;
        UITabBtn tabActivateBtn = null;
        if (activateBtn != null)
        {
            tabActivateBtn = activateBtn.GetComponent<UITabBtn>();
        }

        // Falls back to the first activation button when the given button is not one of this
        // panel's tabs, including when it is null.
        if (!this.activationBtns.Contains(tabActivateBtn))
        {
            tabActivateBtn = this.activationBtns.FirstOrDefault() as UITabBtn;
        }
        // Tracking stops while the cells are rebuilt. After base.Show, the panel is registered
        // again only if the tracker still lists it.
        controllerPanel.navigationTracker.StopTrackSelectablePanel(this);

        this.ResetCells();
        GenericTabType tabLink = GenericTabType.None;
        if (tabActivateBtn != null)
        {
            tabLink = tabActivateBtn.tabLink;
        }

        // create grid system
        int totalRow, totalCol;
        CreateGridContent(activateBtn, tabLink, out totalRow, out totalCol);

        // Height comes from the content rows counted by CreateGridContent.
        this.ResizeScrollableRectHeight(totalRow);
        base.Show(activateBtn);

        if (controllerPanel.navigationTracker.trackedPanels.Contains(this))
        {
            controllerPanel.navigationTracker.TrackSelectablePanel(this, true);
        }
 
        // setup navigation
        bool animStarted = false;
        for (int r = 0; r < totalRow; ++r)
        {
            for (int c = 0; c < totalCol; ++c)
            {
                // Row-major index, e.g. with totalCol 5, row 1 column 2 is cell 7.
                UIGridCell cell = this.cellsTable[r * totalCol + c];
                Navigation navigation = new Navigation();
                navigation.mode = Navigation.Mode.Explicit;

                // destroy all links from cell, then reprepare navigation
                navigation.selectOnUp = null;
                navigation.selectOnDown = null;
                navigation.selectOnLeft = null;
                navigation.selectOnRight = null;

                // Each link is set only toward a populated neighbour, so navigation never lands on
                // buffer cells.
                UIGridCell otherCell = null;
                if (c < totalCol - 1)
                {
                    otherCell = this.cellsTable[r * totalCol + c + 1];
                    if (otherCell.isPopulated)
                    {
                        navigation.selectOnRight = otherCell;
                    }
                }

                if (c > 0)
                {
                    otherCell = this.cellsTable[r * totalCol + c - 1];
                    if (otherCell.isPopulated)
                    {
                        navigation.selectOnLeft = this.cellsTable[r * totalCol + c - 1];
                    }
                }

                // In the first column the cell checks itself. If it is populated, its left link
                // goes to the tab button, or to whatever a subclass returns from
                // GetTabActivateBtnOverride.
                if (c == 0)
                {
                    otherCell = this.cellsTable[r * totalCol + c];
                    if (otherCell.isPopulated)
                    {
                        navigation.selectOnLeft = this.GetTabActivateBtnOverride(activateBtn);
                    }
                }

                if (r < totalRow - 1)
                {
                    otherCell = this.cellsTable[(r + 1) * totalCol + c];
                    if (otherCell.isPopulated)
                    {
                        navigation.selectOnDown = this.cellsTable[(r + 1) * totalCol + c];
                    }
                }

                if (r > 0)
                {
                    otherCell = this.cellsTable[(r - 1) * totalCol + c];
                    if (otherCell.isPopulated)
                    {
                        navigation.selectOnUp = this.cellsTable[(r - 1) * totalCol + c];
                    }
                }

                cell.navigation = navigation;

                // The first cell has its display animation reset before its intro plays. Every
                // later cell just plays the intro.
                if(!animStarted)
                {
                    if(cell)
                    {
                        cell.displayAnim.Reset(cell.display);
                        cell.PlayCellShowSwapAnim(() =>
                        {

                        });
                        animStarted = true;
                    }
                }
                else
                {
                    cell.PlayCellShowSwapAnim();
                }
            }
        }
    }

    protected virtual UIButton GetTabActivateBtnOverride(UIButton activateBtn)
    {
        return activateBtn;
    }

    /// <summary>
    /// Height is padding top plus padding bottom, plus spacing between rows, plus rows times cell
    /// height. e.g. padding 10 and 10, spacing 5, cell height 100 and 3 rows give 20 + 10 + 300 =
    /// 330. Only the height in this object's sizeDelta changes.
    /// </summary>
    private void ResizeScrollableRectHeight(int totalRow)
    {
        // padding of the entire grid
        float finalSize = 0f;

        
        finalSize += this.gridLayoutGroup.padding.top;
        finalSize += this.gridLayoutGroup.padding.bottom;

        // rows between the grids

        float gridCellSpacingSize = this.gridLayoutGroup.spacing.y;
        float gridSize = this.gridLayoutGroup.cellSize.y;

        finalSize += gridCellSpacingSize * (totalRow - 1);

        // row size
        finalSize += (totalRow * gridSize);

        RectTransform gridContainerRectTransform = this.GetComponent<RectTransform>();
        Vector2 size = gridContainerRectTransform.sizeDelta;
        size.y = finalSize;
        gridContainerRectTransform.sizeDelta = size;
    }

    public override void Hide(bool playAnim = true, Action hideAnimCompleted = null)
    {
        // Hide animations start before base.Hide, and the cells are reset and despawned right
        // after it.
        if(playAnim)
        {
            foreach (var cell in this.cellsTable)
            {
                cell.PlayCellHideSwapAnim();
            }
        }

        base.Hide(playAnim, hideAnimCompleted);
        this.ResetCells();

        this.parentScrollRect.verticalNormalizedPosition = 1f;
    }

    private void ResetCells()
    {
        // Each cell is reset before it goes back to the pool, working from the end of the list.
        for (int i = this.cellsTable.Count - 1; i >= 0; i--)
        {
            var cell = this.cellsTable[i];
            cell.ResetUIButton();

            // we cannot have spawned cells container as parent since it might get destroyed 
            GameObjectManager.Instance.DespawnNonEntity(cell.gameObject);
        }

        this.cellsTable.Clear();
    }

    /// <summary>
    /// Called once per element after its cell is populated. Subclasses can move colIterator through
    /// the ref to shift later cells, and the base does nothing.
    /// </summary>
    protected virtual void CreateGridEndRowBuffer(List<T> filteredTableList, T element, int currCellIter, ref int colIter)
    {

    }

    protected void CreateGridContent(UIButton activateBtn, GenericTabType tabLink, out int totalRow, out int totalCol)
    {
        IEnumerable<T> filteredTable = this.GetFilteredTable(tabLink);
        // create grid system
        totalRow = 0;
        totalCol = 0;
        int colIterator = 0;
        int rowIterator = 0;

        // Null elements get no cell but still count here, in the filler calculation and in
        // usageCount.
        int count = filteredTable.Count();
        var tableList = filteredTable.ToList();

        // total length = count
        for (int i = 0; i < count; i++)
        {
            T element = tableList[i];
            if (element == null)
            {
                continue;
            }

            UIGridCell cell = this.CreateCell();
            cell.name = "Cell_" + this.GetContentElementName(element);
            cell.SetContentLink(element);

            // listen to OnSelection event
            cell.OnSelection.AddListener((btn, playerID, isMouseInput)=>
            {
                // Each closure captures this iteration's own element, so every cell reports the
                // element it was built for.
                this.GridCellSelection(element, playerID, btn);
            });

            cell.OnSelectionConfirmed.AddListener((btn, playerID) =>
            {
                this.GridCellSelectionConfirmed(element, playerID, btn);
            });

            // Elements without an owner pass -1, which Populate treats as unoccupied.
            GameEntity owner = this.GetContentElementOwner(element);
            int ownerID = -1;

            if(owner != null)
            {
                ownerID = owner.playerId.value;
            }

            int tableIndex = this.GetContentElementTableIndex(element);
            cell.Populate(this.GetContentElementSprite(element),  tableIndex, ownerID, rowIterator, colIterator);
            cell.prevNavigationLink = activateBtn;

            // Only the first cell created under a button becomes that button's forward link, since
            // later cells find it already set.
            if(cell.prevNavigationLink && cell.prevNavigationLink.nextNavigationLink == null)
            {
                cell.prevNavigationLink.nextNavigationLink = cell;
            }

            // emptyRow = fill in padding
            this.CreateGridEndRowBuffer(tableList, element, i, ref colIterator);

            // this is to limit breaking grid length based on constraint value
            colIterator++;

            if (colIterator >= totalCol)
            {
                totalCol = colIterator;
            }

            // A row ends when colIterator reaches constraintCount, except after the last element.
            // e.g. constraint 5 and 7 elements end with rowIterator 1 and totalCol 5, so after the
            // adjustment below totalRow is 2 and totalCol is min(5, 6) = 5.
            if (colIterator >= gridLayoutGroup.constraintCount && i + 1 != count)
            {
                rowIterator++;
                colIterator = 0;
            }

            if (rowIterator >= totalRow)
            {
                totalRow = rowIterator;
            }
        }

        // Turns the highest row index into a row count. The column value is then capped at
        // constraintCount.
        totalRow = totalRow + 1;
        totalCol = totalCol + 1;

        totalCol = Mathf.Min(gridLayoutGroup.constraintCount, totalCol);

        // filler cells after filtered content
        int fillerCellCount = filteredTable.Count() - this.minDisplayCellCount;
        // Below minDisplayCellCount the difference is negative, and Abs turns it into the padding,
        // e.g. 7 elements with a minimum of 25 give 18 buffers, for 25 cells. Above it, the excess
        // is rounded up to a multiple of constraintCount, e.g. 27 elements, minimum 25 and
        // constraint 5 give excess 2 and remainder 2, so 3 buffers and 30 cells.
        if(fillerCellCount > 0)
        {
            int getRemainFillCount = fillerCellCount % gridLayoutGroup.constraintCount;
            if(getRemainFillCount > 0)
            {
                fillerCellCount = gridLayoutGroup.constraintCount - getRemainFillCount;
            }
            else
            {
                fillerCellCount = 0;
            }
        }

        fillerCellCount = Mathf.Abs(fillerCellCount);
        for (int i = 0; i < fillerCellCount; i++)
        {
            // Buffer cells get a null sprite and -1 for index, owner, row and column, so they stay
            // unselectable and unpopulated.
            UIGridCell cell = this.CreateCell();
            cell.name = "Cell_Buffer";
            cell.Populate(null, -1,-1, -1, -1);
        }

        // Sets the scroll back to the top again one frame later, after this frame's spawns.
        this.StartCoroutine(WaitResetScrollRect());

        // update counter after success population
        int usageCount = filteredTable.Count();
        int totalCount = this.GetTotalPossibleGridContent(tabLink);
        // e.g. 7 used out of 40 possible shows "7/40" in the custom text.
        Contexts.sharedInstance.gUI.inventoryPanel.value.ShowGenericCounterText(usageCount, totalCount);

        if (customCounterText != null)
        {
            customCounterText.gameObject.SetActive(true);
            customCounterText.text = usageCount.ToString() +"/" + totalCount.ToString();
        }
    }
    IEnumerator WaitResetScrollRect()
    {
        yield return null;
        this.parentScrollRect.verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// Spawns the prewarm count of cells from the pool and puts each through the same setup as
    /// CreateCell, plus Populate as a buffer. It then despawns them all and empties cellsTable,
    /// leaving the pool holding ready cells.
    /// </summary>
    public void PrewarmCreateCells()
    {
        cellsTable.Clear();

        for (int i = 0; i < InitializeGameObjectPool.UIInventoryGridCellsPrewarmCount; i++)
        {
            UIGridCell cell = GameObjectManager.Instance.Spawn(cellPrefab.name, true, false).GetComponent<UIGridCell>();

            cell.transform.SetParent(transform);
            // SetParent keeps world transforms by default, so the scale is set back to 1 under the
            // grid.
            cell.transform.localScale = new Vector3(1, 1, 1);

            cell.ResetUIButton();
            cell.CleanupFlags();
            cell.Populate(null, -1, -1, -1, -1);
            cell.name = "Cell_Buffer";
            this.cellsTable.Add(cell);
        }

        // despawn
        for (int i = cellsTable.Count - 1; i >= 0; i--)
        {
            var cell = this.cellsTable[i];
            // we cannot have spawned cells container as parent since it might get destroyed 
            GameObjectManager.Instance.DespawnNonEntity(cell.gameObject);
        }

        cellsTable.Clear();
    }

    /// <summary>
    /// Appending here fixes the cell's position in cellsTable, and so its grid index.
    /// </summary>
    protected UIGridCell CreateCell()
    {
        UIGridCell cell = GameObjectManager.Instance.Spawn(cellPrefab.name, true, false).GetComponent<UIGridCell>();

        cell.transform.SetParent(transform);
        cell.transform.localScale = new Vector3(1, 1, 1);

        cell.ResetUIButton();
        cell.CleanupFlags();
        this.cellsTable.Add(cell);

        return cell;
    }

    private void GridCellSelection(T element, int playerID, UIButton targetBtn)
    {
        // Negative player IDs, such as SelectConfirm's default of -1, are not forwarded.
        if (playerID < 0)
        {
            return;
        }

        this.onItemSelection?.Dispatch(element, playerID);
    }

	/// <summary>
	/// Hook that runs after onItemSelectionConfirmed is dispatched. The base does nothing.
	/// </summary>
	protected virtual void OnGridCellSelectionConfirmed(T element, int playerID, UIButton targetBtn)
	{
	}

    private void GridCellSelectionConfirmed(T element, int playerID, UIButton targetBtn)
    {
        if (playerID < 0)
        {
            return;
        }

        // find the cell this player had confirmed before
        var playerButtonConfirm = Contexts.sharedInstance.gUI.GetEntityWithPlayerUIButtonSelectConfirm(playerID);
        // if that button is a grid cell, deselect it
        if (playerButtonConfirm != null)
        {
            // A player's earlier confirmation is undone only when it was on a grid cell.
            // Confirmations on other buttons stay.
            UIButton previousBtn = playerButtonConfirm.playerUIButtonSelectConfirm.button;

            if (previousBtn != null)
            {
                var infoSlotbtn = previousBtn.GetComponent<UIGridCell>();

                if (infoSlotbtn != null)
                {
                    previousBtn.DeselectConfirm();
                }
            }      
        }

        this.onItemSelectionConfirmed?.Dispatch(targetBtn, element, playerID);
        this.OnGridCellSelectionConfirmed(element, playerID, targetBtn);

        // Every populated cell refreshes for this player, not just the confirmed one.
        foreach (var gridCell in this.cellsTable)
        {
            if (gridCell != null && gridCell.isPopulated)
            {
                gridCell.RefreshContent(playerID);
            }
        }
	}

	#endregion
}
