/*
 * Public hooks that forward to the ChestBehaviour found on the parent when enabled. LootDrop calls
 * SpawnLoot, and EquipmentDrop calls RandomLootItem then DropQuestItem. Both do nothing when the
 * parent has no chest.
 */
using UnityEngine;

public class LootAnimationEventBehaviour : MonoBehaviour
{
    ChestBehaviour chestBehaviour;

    [HideInInspector]
    protected void OnEnable()
    {
        chestBehaviour = transform.parent.GetComponent<ChestBehaviour>();
    }

    public void LootDrop()
    {
        if(chestBehaviour!= null)
        {
            chestBehaviour.SpawnLoot();
        }                
    }

    public void EquipmentDrop()
    {
        if (chestBehaviour != null)
        {
            chestBehaviour.RandomLootItem();
            chestBehaviour.DropQuestItem();
        }
    }
}
