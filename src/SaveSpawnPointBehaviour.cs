using UnityEngine;

/// <summary>
/// This behaviour script determines the attachments of a save spawn point. Currently, a save spawn point can be
/// attached to:
/// - A Save Stone
/// - An Instance Portal
/// </summary>
public class SaveSpawnPointBehaviour : MonoBehaviour
{
    [Tooltip("Optional parameter that allows this save zone to be associated with a save parrot.")]
    public SaveStoneBehaviour attachedSaveStone = null;
    [Tooltip("Optional parameter that allows this save zone to be associated with a portal.")]
    public InstancePortalBehaviour attachedPortal = null;

    [SerializeField]
    protected string _saveZoneId;

    [SerializeField, Tooltip("Mainly only used for demo scenes or specific save uses")] 
    private bool manualOverrideSaveZoneId = false;
    [SerializeField]
    private string newSaveZoneId; // for debugging, not used by the system directly

    public string saveZoneId { get => GetDependentSaveZoneId(); }
    public bool isIndependent { get => attachedSaveStone == null && attachedPortal == null; }
    private bool CanOverride { get => manualOverrideSaveZoneId && isIndependent; }

    /// <summary>
    /// Attachment priority: the save stone wins over the portal, then this transform.
    /// </summary>
    public Vector3 p1Pos => GetP1Pos();
    public Vector3 p2Pos => GetP2Pos();

    protected virtual Vector3 GetP1Pos()
    {
        if (attachedSaveStone)
        {
            return attachedSaveStone.playerPositions[0];
        }
        else if (attachedPortal)
        {
            return attachedPortal.p1Pos;
        }

        return transform.position;
    }

    protected virtual Vector3 GetP2Pos()
    {
        if (attachedSaveStone)
        {
            return attachedSaveStone.playerPositions[1];
        }
        else if (attachedPortal)
        {
            return attachedPortal.p2Pos;
        }

        // A standalone point offsets P2 by 0.05 on x and z so the players don't spawn exactly
        // stacked.
        return  transform.position + (Vector3.right + Vector3.forward) * 0.05f;
    }

    /// <summary>
    /// The ID follows the same priority as the positions; a portal-attached point uses the portal's
    /// Guid.
    /// </summary>
    protected virtual string GetDependentSaveZoneId()
    {
        // if attachedSaveStone is attached, return the stoneID, otherwise return the SaveSpawnPointBehaviour save zone (string)
        if (attachedSaveStone != null)
        {
            return attachedSaveStone.stoneId;
        }
        else if (attachedPortal != null)
        {
            return attachedPortal.portal.Guid;
        }

        return _saveZoneId;
    }
}
