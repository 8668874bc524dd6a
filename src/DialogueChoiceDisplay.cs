/*
 * Shows a dialogue choice with a button prompt. On Awake it finds the rich text tag for its
 * configured input action, and it plays a short scale pulse when the choice is picked.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Rewired;
using DG.Tweening;
using System;
using System.Collections.Generic;

public class DialogueChoiceDisplay : MonoBehaviour
{
    [ActionIdProperty(typeof(RewiredConsts.Action))]
    public int inputActionID = 16;

    public GameObject displayRoot;
    public TextMeshProUGUI content;
    public TextMeshProUGUI buttonPrompt;

    public string choiceRichTextTag;

    void Awake()
    {
        CacheInteractionRichTextTag();
    }

    private void CacheInteractionRichTextTag()
    {
        // The database is scanned for entries whose value equals the action's name.
        InputAction inputAction = ReInput.mapping.GetAction(inputActionID);

        RichTextTagDatabase richTextSpriteDatabase = AddressableSingletonScriptableObject<RichTextTagDatabase>.Instance;
        var spriteDictionary = richTextSpriteDatabase.dictionary;

        foreach (KeyValuePair<string, string> tag in spriteDictionary)
        {
            if (String.Equals(inputAction.name, tag.Value))
            {
                // With several matches the last one found wins; with none, the serialized tag is
                // kept.
                choiceRichTextTag = tag.Key;
            }
        }
    }

    public void PlayChosenAnim(Action animCompletedCallback = null)
    {
        // Passing true completes any running tween first, so the pulse starts from the tween's end
        // scale instead of a half-scaled one.
        displayRoot.transform.DOKill(true);
        
        // Scales to 1.2 in 0.1s and yoyos back, 0.2s in all; SetUpdate(true) ignores time scale,
        // so it still plays while the game is paused.
        displayRoot.transform
            .DOScale(1.2f, 0.1f)
            .SetLoops(2, LoopType.Yoyo)
            .SetUpdate(true)
            .OnComplete(() =>
            {
                animCompletedCallback?.Invoke();
            });
    }
}
