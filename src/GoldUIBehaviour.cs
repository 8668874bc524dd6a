/*
 * Gold counter built on the shared collectible UI base. It supplies the current gold as the
 * displayed value and subscribes the base's handler to gold changes.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gardaro;
using Gardaro.Core;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using DG.Tweening;
using System;

[Gardaro.Context("gui")]
[Unique]
public class GoldUIBehaviour : CollectibleBaseUIBehaviour
{
    protected override void Link(GUIEntity entity)
    {
        base.Link(entity);
        entity.AddGoldUI(this);
    }

    protected override int GetCollectibleValue()
    {
        // The gold value is cast to int for display.
        return (int)Contexts.sharedInstance.gameState.gold.value;
    }
    protected override void SafeAddCollectionListener(Action<int, int> eventHandler)
    {
        GameStateContext gameContext = Contexts.sharedInstance.gameState;
        // Subscribes only when the gold entity exists and the handler is not already attached, so
        // repeated calls add it once.
        if (gameContext.hasGold 
            && gameContext.goldEntity != null
            && !gameContext.gold.value.onValueChangedEvent.Contains(eventHandler))
        {
            gameContext.gold.value.onValueChangedEvent.AddListener(eventHandler);
        }
    }
}
