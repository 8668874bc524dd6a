/*
 * Adds timed operations to CustomStack. Every push, pop, swap or clear first changes the linked
 * list, then stamps the affected entry with a tween duration, ease and callback, and then
 * dispatches a StackChangeInfo through eventRelay. The list's first node is the top of the stack,
 * which is where the derived stacks start resolving. Entries are located with LinkedList.Find,
 * which uses the entries' value-based Equals.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;

public abstract class CameraStack<DataType> : CustomStack<DataType> where DataType : CameraStackInfo
{
    public void Push(DataType obj, float duration, Ease ease = Ease.InOutQuad, Action callback = null)
    {
        // New entries go to the front, so the most recent push is read first and can override
        // older ones.
        list.AddFirst(obj);
        obj.callback = callback;
        obj._duration = duration;
        obj._ease = ease;
        eventRelay.Dispatch(new StackChangeInfo(StackEventType.PUSH, obj));
    }
    public DataType Pop(float duration, Ease ease = Ease.InOutQuad, Action onSucceed = null)
    {
        // Popping an empty stack returns null and dispatches nothing, so onSucceed is never
        // invoked.
        if (list.Count == 0)
        {
            return null;
        }
        var node = list.First;
        list.RemoveFirst();
        node.Value._duration = duration;
        node.Value._ease = ease;
        node.Value.callback = onSucceed;
        eventRelay.Dispatch(new StackChangeInfo(StackEventType.POP, node.Value));
        return node.Value;
    }
    public bool Pop(DataType obj, float duration, Ease ease = Ease.InOutQuad, Action onSucceed = null)
    {
        // The node found is the first entry that is equal by value, not necessarily obj itself;
        // that stored entry is the one stamped and dispatched. A false result means nothing was
        // dispatched.
        var node = list.Find(obj);
        if (node == null)
        {
            return false;
        }
        list.Remove(node);
        node.Value._duration = duration;
        node.Value._ease = ease;
        node.Value.callback = onSucceed;
        eventRelay.Dispatch(new StackChangeInfo(StackEventType.POP, node.Value));
        return true;

    }
    public void PushOrSwap(DataType newData, DataType existingData, float duration = 1f, Ease ease = Ease.InOutQuad, Action callback = null)
    {
        // If existingData is not on the stack, newData is pushed to the top instead of taking its
        // place.
        if (list.Find(existingData) == null)
        {
            Push(newData, duration, ease, callback);
        }
        else
        {
            Swap(newData, existingData, duration, ease, callback);
        }
    }
    public void Swap(DataType newData, DataType existingData, float duration = 1f, Ease ease = Ease.InOutQuad, Action onSucceed = null)
    {
        // Replaces the value in place, so newData keeps existingData's position. existingData must
        // be present, because a failed Find returns null here.
        list.Find(existingData).Value = newData;
        newData.callback = onSucceed;
        newData._duration = duration;
        newData._ease = ease;
        eventRelay.Dispatch(new StackChangeInfo(StackEventType.CHANGE, newData));
    }
    public void Clear(float duration = 0f, Ease ease = Ease.InOutQuad, bool clearPersistent = false, Action callback = null)
    {
        // Walks from the bottom up, so after the loop topObj holds the highest removed entry. Only
        // that entry is stamped and dispatched, as a single POP.
        var tmpNode = list.Last;
        DataType topObj = null;
        while (tmpNode != null)
        {
            var prevNode = tmpNode.Previous;
            // Persistent entries survive unless clearPersistent is set.
            if (clearPersistent || !tmpNode.Value.persistent)
            {
                topObj = tmpNode.Value;
                list.Remove(tmpNode);
            }
            tmpNode = prevNode;
        }

        if (topObj != null)
        {
            topObj._duration = duration;
            topObj._ease = ease;
            topObj.callback = callback;
            eventRelay.Dispatch(new StackChangeInfo(StackEventType.POP, topObj));
        }
        else
        {
            // When nothing was removed no event fires, so the callback is invoked right away
            // instead.
            callback?.Invoke();
        }
    }
}
