/// <summary>
/// A poolable tint record and a stack of them whose Peek never comes back empty. TintData resets
/// both colors to black on pool init. TintStack finds the entry after a given one in its underlying
/// list. When the stack is empty, it pushes a black tint drawn from the generic pool before
/// peeking.
/// </summary>
public class TintData : IGenericPoolable
{
    public UnityEngine.Color color;

    public UnityEngine.Color targetColor;

    public void SetColor (UnityEngine.Color clr)
    {
        color = clr;
    }

    public UnityEngine.Color GetCurrentColor ()
    {
        return color;
    }

    public void PoolCleanup ()
    {

    }

    public void PoolInit ()
    {
        color = targetColor = UnityEngine.Color.black;
    }
}

public class TintStack : CustomStack<TintData>
{
    /// <summary>
    /// Returns false, with next left null, when curr is not in the list or is its last entry.
    /// </summary>
    public bool TryGetNext (TintData curr, out TintData next)
    {
        next = null;
        var curHandle = list.Find (curr);

        if (curHandle == null)
            return false;

        if (curHandle.Next == null)
            return false;

        next = curHandle.Next.Value;
        return true;
    }

    public override TintData Peek()
    {
        if (list.Count == 0) {
            var data = AddressableSingletonScriptableObject<GenericPoolHandler>.Instance.GetObjFromPool<TintData> ();
            data.color = UnityEngine.Color.black;
            Push (data);
        }
        
        return base.Peek ();
    }
}
