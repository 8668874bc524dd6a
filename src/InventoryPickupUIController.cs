/*
 * Manages a small stack of pickup notification rows, built from the child objects that carry an
 * InventoryPickupUIElement. Init hides each such child, places it at a slot yGap apart and records
 * that slot. AddElement starts a coroutine that takes the first unpopulated element, shows it at
 * slot 0 and puts it at the front of displaySequence. It then tweens each older entry to the slot
 * matching its new index. When an element finishes hiding it dispatches onHideEvent, and the
 * handler drops it from displaySequence.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class InventoryPickupUIController : EntitasMono<GUIEntity, GUIContext> {
    public int maxDisplay = 3;
    public float shiftDuration;
    public float yGap = 50f;
    public Canvas canvas;

    /// <summary>
    /// Visible elements, newest at index 0 and oldest last; an entry's index is also the slot it is
    /// moved to.
    /// </summary>
    List<InventoryPickupUIElement> displaySequence = new List<InventoryPickupUIElement>();
    List<InventoryPickupUIElement> elementTable = new List<InventoryPickupUIElement>();
    /// <summary>
    /// One position per element child, but yPos uses the child index, so children without the
    /// component leave gaps; with yGap 50 and three element children the slots are (0,0), (0,50),
    /// (0,100).
    /// </summary>
    List<Vector2> slotPositions = new List<Vector2>();

    void Awake() {
        Init();
    }

    protected override void Link(GUIEntity entity) {
        // Registers this controller, its canvas and the canvas's current local scale on the linked
        // GUI entity.
        entity.ReplaceInventoryPickupUIController(this);
        entity.AddCanvas(canvas);
        entity.AddScaleCache(canvas.transform.localScale);
    }

    void Init() {
        elementTable.Clear();
        displaySequence.Clear();
        slotPositions.Clear();

        // Cancels ActivateNewElement coroutines still waiting, so none of them shows an element
        // after the reset.
        StopAllCoroutines();

        for (int i = 0; i < transform.childCount; i++) {
            Transform child = transform.GetChild(i);
            var rt = GetComponent<RectTransform>();

            if (child.TryGetComponent<InventoryPickupUIElement>(out var element)) {
                elementTable.Add(element);
                element.onHideEvent.AddListener(OnUIElementHideHandler);
                element.gameObject.SetActive(true);
                // Hide(false) clears isPopulated at once, making every element free; its
                // onHideEvent finds nothing to remove because displaySequence was just cleared.
                element.Hide(false);

                float yPos = yGap * i;
                var newPos = new Vector2(0, yPos);

                element.GetComponent<RectTransform>().anchoredPosition = newPos;
                slotPositions.Add(newPos);
            }
        }
    }

    void ShowAll() {
        this.elementTable.ForEach(item => {
            item.gameObject.SetActive(true);
            item.canvasGroup.alpha = 1;
        });
    }

    void OnUIElementHideHandler(InventoryPickupUIElement element) {
        if (this.displaySequence.Contains(element)) {
            this.displaySequence.Remove(element);
        }
    }

    void ShiftElements() {
        // Starts at 1 because the entry at index 0 was just shown and slides into slot 0 through
        // its own intro tween; entries past the last slot are not moved.
        for (int i = 1; i < displaySequence.Count; i++) {
            var element = displaySequence[i];
            int slotIndex = i;


            if (slotIndex < this.slotPositions.Count) {
                var nextSlotPos = this.slotPositions[slotIndex];
                element.DOKill(true);

                element.GetComponent<RectTransform>().DOAnchorPos(nextSlotPos, shiftDuration, false);
            }
        }
    }

    public void AddElement(string itemName, string itemNameTerm, int prevLevel, int newLevel, Sprite itemIcon) {
        //Remove oldest item if display amount maxed out
        if (this.displaySequence.Count > maxDisplay) {
            // The test is Count > maxDisplay, so with maxDisplay 3 the oldest entry is removed
            // only when four are already listed, and before the new one is queued.
            RemoveOldestElement();
        }

        StartCoroutine(ActivateNewElement(itemName, itemNameTerm, prevLevel, newLevel, itemIcon));
    }

    System.Collections.IEnumerator ActivateNewElement(string itemName, string itemNameTerm, int prevLevel, int newLevel, Sprite itemIcon) {
        //Wait for an available element, but we should not have to wait this long since we would have already removed the oldest element
        while (elementTable.Find(
                item =>
                    { return item.isPopulated == false; }
        ) == null) {
            // Polls once per frame until some element is unpopulated; an element hidden with
            // animation only becomes free when its fade completes.
            yield return null;
        }

        var newElement = elementTable.Find(item => { return item.isPopulated == false; });

        if (newElement != null) {
            //Add new element and set to show 
            newElement.Show(itemName, itemNameTerm, prevLevel, newLevel, itemIcon, this.slotPositions[0]);
            // Inserting at the front shifts every existing entry up one index, which ShiftElements
            // then turns into a move to the next slot.
            displaySequence.Insert(0, newElement);
        }

        if (displaySequence.Count > 1) {
            ShiftElements();
        }
    }

    void RemoveOldestElement() {
        if (this.displaySequence.Count > 0) {
            // The last entry is the oldest because new entries are inserted at index 0.
            var element = displaySequence[displaySequence.Count - 1];
            element.Hide(true);
            // Removed here right away; the handler that runs when the fade completes finds it
            // already gone.
            this.displaySequence.Remove(element);

            ShiftElements();
        }
    }

    public void HideAll() {
        // Waiting activations are stopped so they cannot reappear; entries leave displaySequence
        // through onHideEvent as each fade completes.
        StopAllCoroutines();

        this.elementTable.ForEach(item => {
            item.Hide(true);
        });
    }
}
