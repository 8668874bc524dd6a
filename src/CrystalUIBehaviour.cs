/*
 * Shows the crystal count. It reads the amount from game state, registers itself on its GUI entity
 * and subscribes to crystal value changes.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class CrystalUIBehaviour : CollectibleBaseUIBehaviour
{
    protected override int GetCollectibleValue()
    {
        return (int)Contexts.sharedInstance.gameState.crystal.value;        
    }
    
    
    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        entity.AddCrystalUI(this);
    }

    protected override void SafeAddCollectionListener(Action<int, int> eventHandler)
    {
        GameStateContext gameStateContext = Contexts.sharedInstance.gameState;
        // Without a crystal component nothing is subscribed.
        if (!gameStateContext.hasCrystal || gameStateContext.crystalEntity == null) return;
        // Skips a handler that is already registered, so repeated calls do not stack duplicate
        // listeners.
        if (gameStateContext.crystal.value.onValueChangedEvent.Contains(eventHandler)) return;
        gameStateContext.crystal.value.onValueChangedEvent.AddListener(eventHandler);
        
    }
}
