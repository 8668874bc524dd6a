/*
 * A grid cell holding a list of elements and an active state. Callers mark it for activation or
 * deactivation, and Resolve applies the marks. Elements are notified only when the state really
 * changes. An element added later gets the callback for the cell's current state at once. Reset
 * sends every element a reset notice, unlinks them and returns the cell to its empty, inactive
 * state.
 */
using System.Collections.Generic;

public class WorldGridCell {
    public bool isActive { get; private set; }
    /// <summary>
    /// Returns the live list, so adding to it directly skips setting the element's cell and sending
    /// the state callback.
    /// </summary>
    public List<IWorldGridCellElement> elements { get { return _elements; } }
    public WorldGridCellCoord coords { get; private set; }

    List<IWorldGridCellElement> _elements = new List<IWorldGridCellElement>();
    bool toBeActivated;
    bool toBeDeactivated;

    public WorldGridCell(WorldGridCellCoord coords) {
        this.coords = coords;
    }

    void Activate() {
        // Guarded so repeated calls do not notify elements twice.
        if (!isActive) {
            isActive = true;
            // The count is read once before the loop, so the callbacks run over the elements
            // present when the change began.
            for (int i = 0, iMax = _elements.Count; i < iMax; i++) {
                _elements[i].OnGridCellBecameActive();
            }
        }
    }

    void Deactivate() {
        if (isActive) {
            isActive = false;
            for (int i = 0, iMax = _elements.Count; i < iMax; i++) {
                _elements[i].OnGridCellBecameInactive();
            }
        }
    }

    public void AddElement(IWorldGridCellElement element) {
        // The back-reference is set first, and the element is told the current state so it never
        // waits for the next Resolve.
        element.cell = this;
        _elements.Add(element);
        if (isActive) {
            element.OnGridCellBecameActive();
        } else {
            element.OnGridCellBecameInactive();
        }
    }

    public void RemoveElement(IWorldGridCellElement element) {
        // The element's cell is set to null even if it was not in this cell's list.
        _elements.Remove(element);
        element.cell = null;
    }

    public void RemoveElements() {
        for (int i = 0, iMax = _elements.Count; i < iMax; i++) {
            _elements[i].cell = null;
        }
        _elements.Clear();
    }

    public void MarkActivate() {
        // Marks are plain flags, so several calls before one Resolve count as one.
        toBeActivated = true;
    }

    public void MarkDeactivate() {
        toBeDeactivated = true;
    }

    public void Resolve() {
        // There is a tie breaker here, but nobody knows what should be the most appropriate one.
        // Can you even stare at it long enough and decide that one is clearly preferential?
        if (toBeActivated && toBeDeactivated) {
            // Both marks in the same pass cancel out: the state stays as it is and both flags are
            // cleared.
            toBeActivated = false;
            toBeDeactivated = false;
            return;
        }
        if (toBeDeactivated) {
            Deactivate();
            toBeDeactivated = false;
        }
        if (toBeActivated) {
            Activate();
            toBeActivated = false;
        }
    }

    public void Reset() {
        // Elements get OnGridCellReset before they are unlinked. isActive is then forced to false
        // without sending OnGridCellBecameInactive.
        for (int i = 0, iMax = _elements.Count; i < iMax; i++) {
            _elements[i].OnGridCellReset();
        }
        RemoveElements();
        toBeActivated = false;
        toBeDeactivated = false;
        isActive = false;
    }
}
