using Entitas;
using UnityEngine;

/// <summary>
/// Serializable so both transforms can be assigned in the Unity inspector.
/// </summary>
[System.Serializable]
public class FiringPoint {
    public Transform main;
    /// <summary>
    /// Alternate origin, paired with the back-facing sprite and facing state.
    /// </summary>
    public Transform back;
}

//Point where projectiles originate from
[Game]
public class FiringPointComponent : IComponent{
    /// <summary>
    /// Holds a reference to the shared FiringPoint; edits through it reach every holder.
    /// </summary>
    public FiringPoint value;
}
