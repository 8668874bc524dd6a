/*
 * Stack of screens whose Clear pops entries until none remain.
 */
using UnityEngine;

public class UIScreenStack : CustomStack<UIScreen>
{
    public void Clear()
    {
        while (list.Count > 0)
        {
            Pop();
        }
    }
}
