/*
 * Shows one save's summary (level, save date and time, chest progress, scene title) and drives
 * that card's character render previews and selection tween. RefreshDisplay hides the whole card
 * for a null or new save. The preview methods walk characterRenderImageInfos by player index, for
 * as many players as the game context's PlayerId group holds, so the list needs an entry for each
 * player. SwapCurrentProfile tweens position and colours and snaps them to their end values when
 * the duration is effectively zero.
 */
using DG.Tweening;
using Entitas;
using ProjectStar;
using ProjectStar.Data;
using ProjectStar.Localization;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UISaveProfile : MonoBehaviour
{
    [Header(" [ Save Profile Details ] ")]
    public TextMeshProUGUI savedLevel;
    public TextMeshProUGUI savedDate;
    public TextMeshProUGUI savedTime;
    public TextMeshProUGUI savedProgress;
    public TextMeshProUGUI savedScene;

    public Image savedTypeHeader;

    [Header(" [ Character Render ] ")]
    public List<CharacterRenderImageInfo> characterRenderImageInfos;
    public CanvasGroup characterRenderUIGroup;

    [Header(" [ Selection ] ")]
    public float swapCharacterRenderAlphaBlendDuration;

    public RectTransform profileTransform;
    public Image profileBackdrop;
    public Image profileChestIcon;

    /// <summary>
    /// Sets the enabled state on each render camera. With enableSingleCameraOnly it stops after the
    /// first entry and leaves the others as they were.
    /// </summary>
    public void EnableRenderCameras(bool enable, bool enableSingleCameraOnly)
    {
        foreach (var _renderImageInfo in characterRenderImageInfos)
        {
            _renderImageInfo.characterRender.renderCam.enabled = enable;
            if (enableSingleCameraOnly)
            {
                return;
            }
        }
    }

    public void ResetCharacterRenderPreview()
    {
        // The count comes from the entity group, not from the list length, so every index up to
        // that count must exist in characterRenderImageInfos.
        int _gameContextPlayerCount = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId).count;

        for (int i = 0; i < _gameContextPlayerCount; ++i)
        {
            var _animator = characterRenderImageInfos[i].characterRender.characterSkin.animatorRef;
            _animator.ResetTrigger(AnimatorHash.ChangeEquip);
            _animator.Play(AnimatorHash.IdleState);
        }
    }

    public void RefreshCharactersRenderPreview(bool isSelected, SaveGameData saveGameData)
    {
        int _gameContextPlayerCount = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId).count;

        for (int i = 0; i < _gameContextPlayerCount; ++i)
        {
            RefreshCharacterRenderPreview(i, isSelected, saveGameData);
        }
    }

    void RefreshCharacterRenderPreview(int playerId, bool isSelected, SaveGameData saveGameData)
    {
        CharacterRenderImageInfo _renderImageInfo = characterRenderImageInfos[playerId];
        // A null entry skips this player's preview.
        if (_renderImageInfo == null)
        {
            return;
        }

        _renderImageInfo.renderRoot.SetActive(true);

        _renderImageInfo.characterRawImage.texture = _renderImageInfo.characterRender.GetRenderTex();

        _renderImageInfo.characterRender.ToggleVisibility(true);

        CharacterSkin _characterSkin = _renderImageInfo.characterRender.characterSkin;

        _characterSkin.PlayEquipAnimationPreview();

        // The save's gender is written to the player entity before UpdateSkin, which gets the same
        // save data and player index.
        Contexts.sharedInstance.game.GetEntityWithPlayerId(playerId).ReplaceCharacterGender(saveGameData.savedGender);

		_characterSkin.UpdateSkin(playerId, saveGameData);

        // After the skin update, an unselected preview has its camera turned off and its animator
        // reset.
        if (!isSelected)
        {
            _renderImageInfo.characterRender.renderCam.enabled = false;
            _characterSkin.ResetAnimator();
        }
    }

    public void RefreshDisplay(SaveGameData saveData)
    {
        if (saveData == null || saveData.isNewSave)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);

        savedLevel.text = $"Lv. {saveData.savedLevel}";

        // lastSavedTime is read as DateTime ticks. The date uses the current culture's short form
        // and the time uses the 24-hour HH:mm:ss form.
        System.DateTime _lastSaveTime = new System.DateTime(saveData.lastSavedTime);

        savedDate.text = _lastSaveTime.ToShortDateString();
        savedTime.text = _lastSaveTime.ToString("HH:mm:ss");

        int _currChestCount, _totalChestCount;
        GameplayHelper.GetGameTotalChestCompletionInfo(saveData, out _currChestCount, out _totalChestCount);
        savedProgress.text = $"{_currChestCount}/{_totalChestCount}";

        string _tempSavedScene = saveData.savedScene;
        // Demo and preview overworld scenes are shown under the main overworld's title.
        if(_tempSavedScene == Constants.DemoOverworldSceneName
            || _tempSavedScene == Constants.PreviewOverworldSceneName)
        {
            _tempSavedScene = Constants.MainOverworldSceneName;
        }

        SceneData _data = AddressableSingletonScriptableObject<SceneDatabase>.Instance.GetEntry(_tempSavedScene);
        // The title is empty when the scene database has no entry for the name.
        savedScene.text = _data != null ? _data.sceneTitleTerm.TranslateOrDefault(_data.sceneTitle) : string.Empty;
    }

    public void SwapCurrentProfile(Vector2 selectionPos, Color selectionColor, float blendDuration)
    {
        profileTransform.DOAnchorPos(selectionPos, blendDuration).SetEase(Ease.InOutBack);
        profileBackdrop.DOColor(selectionColor, blendDuration);
        profileChestIcon.DOColor(selectionColor, blendDuration);

        // At zero duration, DOComplete(true) jumps the tweens just started to their end, so the
        // card is placed and coloured in the same call.
        if (blendDuration <= Constants.EPSILON)
        {
            profileTransform.DOComplete(true);
            profileBackdrop.DOComplete(true);
            profileChestIcon.DOComplete(true);
        }
    }
}
