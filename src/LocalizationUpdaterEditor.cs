using TMPro;
using UnityEngine;
using UnityEngine.Localization.Tables;

/// <summary>
/// Has no members.
/// </summary>
public class LocalizationUpdaterEditor : MonoBehaviour
{
}
