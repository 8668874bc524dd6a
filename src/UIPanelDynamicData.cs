/*
 * Panel base taking typed display data: Show runs PreShowInit, stores the data, lets the subclass
 * apply it in OnDisplayDataSet, then plays the intro.
 */
using System;
using UnityEngine.Serialization;

public abstract class UIPanelDynamicData<T> : UIPanelBase
{
    protected T cachedDisplayData;

    public virtual void Show(T displayData, Action completionCallback = null)
    {
        PreShowInit(completionCallback, out var canShow);

        // A panel that is already showing keeps its current data, and the new data is dropped.
        if (!canShow)
            return;

        cachedDisplayData = displayData;
        OnDisplayDataSet();
        ShowIntro();
    }

    protected abstract void OnDisplayDataSet();
}
