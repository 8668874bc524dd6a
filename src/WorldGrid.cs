/*
 * Divides a plane into a fixed grid of cells and tracks which cells are near the player and which
 * cell each element sits in. UpdatePlayerPosition makes the player's cell and its in-range
 * neighbours active, queueing old and new active cells in a change buffer and resolving each
 * queued entry. UpdateElementPosition moves an element between cells and notifies it when it
 * crosses into or out of an active cell. Positions map to cells with x for columns and y for rows,
 * after center and offset are subtracted.
 */
using UnityEngine;

/// <summary>
/// Settings consumed by the WorldGrid constructor.
/// </summary>
[System.Serializable]
public class WorldGridSettings
{
	public int rows;
	public int columns;
	public float cellWidth;
	public float cellHeight;
	public Vector3 center;
	public Vector3 offset;
}

public struct WorldGridCellCoord
{
	public int r;
	public int c;

	/// <summary>
	/// Cell (0,0), also used as the starting value of lastCoord.
	/// </summary>
	public static WorldGridCellCoord origin { get { return new WorldGridCellCoord { r = 0, c = 0 }; } }

	public static WorldGridCellCoord operator +(WorldGridCellCoord a, WorldGridCellCoord b)
	{
		return new WorldGridCellCoord()
		{
			r = a.r + b.r,
			c = a.c + b.c
		};
	}

	/// <summary>
	/// Component-wise equality; taking two arguments, it is a separate static method from
	/// object.Equals.
	/// </summary>
	public static bool Equals(WorldGridCellCoord a, WorldGridCellCoord b)
	{
		return (a.r == b.r && a.c == b.c);
	}
}

public class WorldGrid
{
	public int rows { get; private set; }

	public int columns { get; private set; }

	public float worldWidth { get; private set; }

	public float worldHeight { get; private set; }

    public float cellWidth { get; private set; }
    public float cellHeight { get; private set; }

    private WorldGridCell[] cells;

	/// <summary>
	/// Sized for one cell plus eight neighbours. The change buffer is twice that because one update
	/// queues up to nine outgoing and nine incoming cells.
	/// </summary>
	private WorldGridCell[] adjacentCells = new WorldGridCell[MAX_ACTIVE_CELLS];
	private WorldGridCell[] activeCells = new WorldGridCell[MAX_ACTIVE_CELLS];
	private WorldGridCell[] cellChangeBuffer = new WorldGridCell[MAX_ACTIVE_CELLS * 2];

	/// <summary>
	/// Starts at origin; only compared once hasLastCoord is set, so a first update always activates cells.
	/// </summary>
	private WorldGridCellCoord lastCoord = WorldGridCellCoord.origin;
	private bool hasLastCoord = false;
	
	/// <summary>
	/// Offsets of the eight neighbours around a cell, corners included.
	/// </summary>
	private WorldGridCellCoord[] adjacents = new WorldGridCellCoord[]
    {
        new WorldGridCellCoord { r = -1, c = -1 },
		new WorldGridCellCoord { r = -1, c = 0 },
		new WorldGridCellCoord { r = -1, c = 1 },
		new WorldGridCellCoord { r = 0, c = -1 },
		new WorldGridCellCoord { r = 0, c = 1 },
		new WorldGridCellCoord { r = 1, c = -1 },
		new WorldGridCellCoord { r = 1, c = 0 },
		new WorldGridCellCoord { r = 1, c = 1 }
	};

	const int MAX_ACTIVE_CELLS = 9;
	private int adjacentCellCount = 0, activeCellCount = 0, cellChangeCount = 0;
	private Vector3 center, offset;

	public WorldGrid(WorldGridSettings settings)
	: this(settings.rows, settings.columns, settings.cellWidth, settings.cellHeight, settings.center, settings.offset)
	{
	}

	public WorldGrid(int rows, int columns, float cellWidth, float cellHeight, Vector3 center, Vector3 offset)
	{
		this.rows = rows;
		this.columns = columns;
		this.worldWidth = rows * cellWidth;
		this.worldHeight = columns * cellHeight;
        this.cellHeight = cellHeight;
        this.cellWidth = cellWidth;

		// Cells are stored row-major with index row * columns + column; for example, with 4
		// columns, cell (2,1) is index 9.
		cells = new WorldGridCell[rows * columns];

		this.center = center;
		this.offset = offset;

		for(int i = 0 ; i < cells.Length ; ++i)
		{
			cells[i] = new WorldGridCell(CoordFromIndex(i));
		}
	}

	/// <summary>
	/// Resets every cell and forgets the active set and last coordinate, so the next
	/// UpdatePlayerPosition activates cells afresh.
	/// </summary>
	public void Reset()
	{
		for(int i = 0 ; i < cells.Length ; ++i)
		{
			cells[i].Reset();
		}

		activeCellCount = 0;
		hasLastCoord = false;
	}

	public WorldGridCell GetCellAt(WorldGridCellCoord coord)
	{
		return GetCellAt(coord.r, coord.c);
	}

	/// <summary>
	/// There is no bounds check, so an out-of-range column can land on a cell in another row: with
	/// 4 columns, (0,4) reads index 4, which is cell (1,0).
	/// </summary>
	public WorldGridCell GetCellAt(int row, int column)
	{
		return cells[ToIndex(row, column)];
	}

	public WorldGridCell GetCellAt(int index)
	{
		return cells[index];
	}

	/// <summary>
	/// Work happens only when the player's cell changes, or on the first call after construction or
	/// Reset.
	/// </summary>
	public void UpdatePlayerPosition(Vector3 pos)
	{
		WorldGridCellCoord newCoord = FromPosition(pos);

		if(!hasLastCoord || !WorldGridCellCoord.Equals(newCoord, lastCoord))
		{
			cellChangeCount = 0;

			/*
			===============================================
			mark all previously active cells as being deactivated
			===============================================
			*/
			for(int i = 0 ; i < activeCellCount ; ++i)
			{
				activeCells[i].MarkDeactivate();
				cellChangeBuffer[cellChangeCount++] = activeCells[i];
			}

			UpdateActiveCells(newCoord);

			/*
			======================================================
			mark all now active cells as being activated
			it is likely that some of these cells are already
			active and so will not change so will not actually
			be active anymore, basically cancelling out the
			initial deactivation emark
			======================================================
			*/
			for(int i = 0 ; i < activeCellCount ; ++i)
			{
				activeCells[i].MarkActivate();
				cellChangeBuffer[cellChangeCount++] = activeCells[i];
			}

			/*
			=========================================
			resolve any state changes for the cells
			that have changed
			=========================================
			*/
			for(int i = 0 ; i < cellChangeCount ; ++i)
			{
				// A cell that was active and stays active is queued twice, once from each loop, so
				// it is resolved twice.
				cellChangeBuffer[i].Resolve();
			}
		}

		lastCoord = newCoord;
		hasLastCoord = true;
	}

	/// <summary>
	/// Moves the element to the cell under its current position. Callbacks fire only when the
	/// active state differs between the old and new cell, so a move between two active cells
	/// notifies nothing. The new position must map inside the grid.
	/// </summary>
	public void UpdateElementPosition(IWorldGridCellElement element)
	{
		WorldGridCellCoord newCoord = FromPosition(element.GetPosition());
		WorldGridCell c = GetCellAt(newCoord.r, newCoord.c);
		WorldGridCell oldCell = element.cell;

		// if the cell has changed
		if(c != oldCell)
		{
			// remove from the old cell
			oldCell.RemoveElement(element);

            // add to the new cell
            c.AddElement(element);

			if(!oldCell.isActive && c.isActive)
			{
				element.OnGridCellBecameActive();
			}

			if(oldCell.isActive && !c.isActive)
			{
				element.OnGridCellBecameInactive();
			}
		}
	}
	
	public void AddElement(IWorldGridCellElement element)
	{
		// Registers the element in the cell under its position without firing any activation
		// callback.
		WorldGridCellCoord coord = FromPosition(element.GetPosition());
		GetCellAt(coord.r, coord.c).AddElement(element); 
	}

	/// <summary>
	/// Collects only the neighbours inside the grid. In a grid of at least 2 by 2, a corner cell
	/// gets 3 and a non-corner edge cell gets 5.
	/// </summary>
	private void UpdateAdjacentCells(WorldGridCellCoord coord)
	{
		adjacentCellCount = 0;
		
		for(int i = 0 ; i < adjacents.Length ; ++i)
		{
			WorldGridCellCoord c = coord + adjacents[i];

			if(c.c >= 0 && c.c < columns && c.r >= 0 && c.r < rows)
			{
				adjacentCells[adjacentCellCount++] = GetCellAt(c);
			}
		}
	}

	/// <summary>
	/// The player's own cell comes first if it lies inside the grid. Neighbours are added even when
	/// it does not, so a player just past an edge still activates the bordering cells.
	/// </summary>
	private void UpdateActiveCells(WorldGridCellCoord coord)
	{
		activeCellCount = 0;

		if(coord.c >= 0 && coord.c < columns && coord.r >= 0 && coord.r < rows)
		{
			activeCells[activeCellCount++] = GetCellAt(coord);
		}

		UpdateAdjacentCells(coord);

		for(int i = 0 ; i < adjacentCellCount ; ++i)
		{
			activeCells[activeCellCount++] = adjacentCells[i];
		}
	}

	/// <summary>
	/// Flooring keeps negative positions in negative cells. With cellWidth 2, a local x of -0.5
	/// gives column -1, and 3.9 gives column 1.
	/// </summary>
	private WorldGridCellCoord FromPosition(Vector3 position)
	{
		Vector3 testPosition = position - center - offset;

		return new WorldGridCellCoord
		{
			r = Mathf.FloorToInt(testPosition.y / cellHeight),
			c = Mathf.FloorToInt(testPosition.x / cellWidth)
		};
	}

	private int ToIndex(int row, int column)
	{
		return (row * columns) + column;
	}

	/// <summary>
	/// The inverse of ToIndex: with 4 columns, index 9 gives row 2, column 1.
	/// </summary>
	private WorldGridCellCoord CoordFromIndex(int index)
	{
		return new WorldGridCellCoord
		{
			r = index / columns,
			c = index % columns
		};
	}

	/// <summary>
	/// Draws the grid lines in white and outlines each active cell in green, with positions built
	/// from offset alone in the x-y plane.
	/// </summary>
	public void DrawDebugGrid()
	{
		for(int cols = 0 ; cols <= columns ; ++cols)
		{
			float x = (cols * cellWidth) + offset.x;
			float y = offset.y;

			Debug.DrawLine(new Vector3(x, y), new Vector3(x, y + (rows * cellHeight)), Color.white);
		}

		for(int rows = 0 ; rows <= this.rows ; ++rows)
		{
			float x = offset.x;
			float y = offset.y + (rows * cellHeight);

			Debug.DrawLine(new Vector3(x, y), new Vector3(x + (columns * cellWidth), y), Color.white);
		}

		for(int i = 0 ; i < cells.Length ; ++i)
		{
			WorldGridCell c = cells[i];

			if(c.isActive)
			{
				float x = (c.coords.c * cellWidth) + offset.x;
				float y = (c.coords.r * cellHeight) + offset.y;

				Color col = Color.green;
				
				Debug.DrawLine(new Vector3(x, y), new Vector3(x + cellWidth, y), col);
				Debug.DrawLine(new Vector3(x, y), new Vector3(x, y + cellHeight), col);
				Debug.DrawLine(new Vector3(x + cellWidth, y), new Vector3(x + cellWidth, y + cellHeight), col);
				Debug.DrawLine(new Vector3(x, y + cellHeight), new Vector3(x + cellWidth, y + cellHeight), col);
			}
		}
	}
}
