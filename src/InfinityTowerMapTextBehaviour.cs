/*
 * Each time it is enabled, shows the save slot's highest reached tower floor, and hides the record
 * text while that value is zero or less.
 */
using UnityEngine;
using Gardaro;
using TMPro;

public class InfinityTowerMapTextBehaviour : MonoBehaviour
{
    public TMP_Text depthRecordText;
    public TMP_Text unitText;

    private void OnEnable()
    {
        int value = SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot.infinityTowerHighestFloorReached;
        depthRecordText.gameObject.SetActive(value > 0);
        depthRecordText.text = value.ToString();
    }
}
