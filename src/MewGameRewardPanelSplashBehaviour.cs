/*
 * Shows the equipment rewards for a save flagged as a Mew game, one award panel at a time, and
 * dispatches onPresentationCompleted once the list has been shown. If the current save is not a
 * Mew game, it dispatches right away. ValidateMewGameRewardPanelSplash loads the reward list and
 * level, hooks the award panel's hide-outro event and shows the first reward. Each hide-outro then
 * advances _iterRewardIndex and shows the next reward. After the last one it dispatches and
 * unhooks itself.
 */
using System.Collections.Generic;
using ProjectStar.Data;
using UnityEngine;
using Gardaro;
using ProjectStar.Localization;
using Sigtrap.Relays;

public class MewGameRewardPanelSplashBehaviour : MonoBehaviour
{
    public Relay onPresentationCompleted = new Relay();
    
    List<EquipmentItemData> _allRewards = new List<EquipmentItemData>();

    /// <summary>
    /// Position in _allRewards of the reward on screen; starts at zero and only the outro handler
    /// advances it.
    /// </summary>
    int _iterRewardIndex;
    int _rewardLevel;

    public void ValidateMewGameRewardPanelSplash()
    {
        SaveGameData _saveData = SingletonMonoBehaviour<SaveGameManager>.Instance.currSaveSlot;
        if (!_saveData.IsMewGame)
        {
            onPresentationCompleted?.Dispatch();
            return;
        }

        // Hooked before the first panel is shown, so that panel's own outro already drives the
        // advance to the next reward.
        Contexts.sharedInstance.gUI.equipmentAwardPanel.value.onHideOutroCompletedEvt.AddListener(OnHideOutroCompletedEvtHandler);

        MewGameRewardData _data = AddressableSingletonScriptableObject<MewGameConfig>.Instance.GetMewGameReward(_saveData.mewGameFlags);
        _allRewards = _data.GetEquipmentItemDataList();
        _rewardLevel = _data.rewardLevel;

        ShowEquipmentAwardHelper();
    }

    void ShowEquipmentAwardHelper()
    {
        EquipmentItemData _itemData = _allRewards[_iterRewardIndex];

        int _equipmentItemLevel;
        int _equipmentItemRank;
        EquipmentHelper.ValidateAwardedEquipmentItemLevel(_itemData, _rewardLevel, out _equipmentItemLevel, out _equipmentItemRank);

        Contexts.sharedInstance.gUI.ShowEquipmentAwardedUIPanel(_itemData, _equipmentItemLevel, _equipmentItemRank);
    }

    void OnHideOutroCompletedEvtHandler()
    {
        _iterRewardIndex++;

        // With three rewards, the index reaches 3 after the third outro, which ends the sequence
        // instead of showing a fourth panel.
        if (_iterRewardIndex == _allRewards.Count)
        {
            onPresentationCompleted?.Dispatch();

            Contexts.sharedInstance.gUI.equipmentAwardPanel.value.onHideOutroCompletedEvt.RemoveListener(OnHideOutroCompletedEvtHandler);
            return;
        }

        ShowEquipmentAwardHelper();
    }
}
