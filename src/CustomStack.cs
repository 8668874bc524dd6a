/*
 * Keeps a last-in-first-out collection on a LinkedList whose head is the top, and announces
 * changes through a public relay. Push adds at the head and Pop takes from the head, each
 * dispatching a StackChangeInfo that carries the affected item. Pop(obj) removes the first
 * matching node from anywhere in the list and reports it as a POP as well. Peek and FindFirst only
 * read, and they dispatch nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sigtrap.Relays;

//A wrapper class for Stack to include event relay. This LAST PUSHED is always first. This Last pushed is also FIRST POP

public class CustomStack<DataType> 
{
    public int Count { 
        get
        {
            return list.Count;  
        }
    }

    public Relay<StackChangeInfo> eventRelay = new Relay<StackChangeInfo>();
    protected LinkedList<DataType> list; //For the sake of consistency
    
    public CustomStack() 
    {
        list = new LinkedList<DataType>();        
    }

    public DataType Pop() 
    {
        if (list.Count == 0)
        {
            // An empty stack returns default (null for reference types) and dispatches no event.
            return default;
        }
        else
        {
            var firstItem = list.First;
            list.RemoveFirst();
            eventRelay.Dispatch(new StackChangeInfo(StackEventType.POP, firstItem.Value));

            return firstItem.Value;
        }
    }

    public DataType FindFirst(DataType obj)
    {
        // LinkedList.Find scans from the head with the default equality comparer, so the most
        // recently pushed equal item is the one found.
        var foundNode = list.Find(obj);
        return foundNode != null ? foundNode.Value : default;
    }

    public bool Pop(DataType obj) 
    {
        var foundNode = list.Find(obj);
        if (foundNode == null)
        {
            return false;
        }
        else 
        {
            //Remove the node
            list.Remove(foundNode);         
            // A removal from the middle of the list is reported with the same POP event type as a
            // removal from the top.
            eventRelay.Dispatch(new StackChangeInfo(StackEventType.POP, foundNode.Value));

            return true;
        }
    }

    public void Push(DataType obj) 
    {
        list.AddFirst(obj);
        eventRelay.Dispatch(new StackChangeInfo(StackEventType.PUSH, obj));
    }

    public virtual DataType Peek()
    {
        if (list.Count == 0)
        {
            return default;
        }
        else
        {
            return list.First.Value;
        }
    }

    public LinkedList<DataType> GetInternalList() 
    {
        // Returns the live list rather than a copy, so edits made through it change the stack
        // without dispatching any event.
        return list;
    }

    public class StackChangeInfo 
    {
        public StackEventType eventType;
        public DataType data;
        public StackChangeInfo(StackEventType evtType, DataType changedData)
        {
            eventType = evtType;
            data = changedData;
        }
    }
}
