/*
 * Counts the colliders inside a zone around its linked save stone and keeps the stone entity
 * flagged as in range while that count is above zero.
 */
using UnityEngine;

public class SaveStoneZoneBehaviour : InteractableBehaviour
{
    public SaveStoneBehaviour saveStone;

    public override void OnTriggerEnterTriggered(Collider other)
    {
        var saveStoneEntity = saveStone.GetLinkedEntity();
        saveStoneEntity.intCounter.value++;
        saveStoneEntity.isSaveStoneInRange = true;
    }

    protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType()
    {
        return WorldUIButton.ButtonIcon.Inspect;
    }

    public override void OnTriggerExitTriggered(Collider other)
    {
        var saveStoneEntity = saveStone.GetLinkedEntity();
        // The decrement happens before the comparison. With two occupants, exits take the count
        // from 2 to 1, with the flag still set, and then from 1 to 0, which clears it.
        if(--saveStoneEntity.intCounter.value == 0)
        {
            saveStoneEntity.isSaveStoneInRange = false;
        }
    }
}
