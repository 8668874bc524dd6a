/*
 * Shows a keyboard-and-mouse legend built from two axis actions, one horizontal and one vertical,
 * in place of the inherited single button prompt whenever the relevant controller is keyboard or
 * mouse. CacheInteractionRichTextTag resolves each axis action ID to a rich text tag from the tag
 * database. RefreshButtonPrompt turns those cached tags into sprite text and switches between
 * KBMDisplayRoot and buttonPrompt.
 */
using UnityEngine;
using TMPro;
using Rewired;

public class UIButtonLegendCombinedInput : UIButtonLegend
{
    public GameObject KBMDisplayRoot;
    public TextMeshProUGUI vertical;
    public TextMeshProUGUI horizontal;

    [Rewired.ActionIdProperty(typeof(RewiredConsts.Action))]
    [Header("[ Override ]")]
    public int horizontalInputAction = 26;
    [Rewired.ActionIdProperty(typeof(RewiredConsts.Action))]
    public int verticalInputAction = 27;

    private string KBMHorizontalRichTextTag;
    private string KBMVerticalRichTextTag;
    /// <summary>
    /// The two tags cached here are the ones RefreshButtonPrompt renders, so this has to run first.
    /// </summary>
    protected override void CacheInteractionRichTextTag()
    {
        base.CacheInteractionRichTextTag();
        InputAction horizontalActionRef = ReInput.mapping.GetAction(horizontalInputAction);
        InputAction verticalActionRef = ReInput.mapping.GetAction(verticalInputAction);

        var tagsDictionary = AddressableSingletonScriptableObject<RichTextTagDatabase>.Instance.dictionary;

        // The database maps tag to action name, so the key is taken when the value equals the
        // action's name. If several entries match, the last one visited wins. If none matches, the
        // field keeps its previous value.
        foreach (var entry in tagsDictionary)
        {
            if (string.Equals(horizontalActionRef.name, entry.Value))
            {
                KBMHorizontalRichTextTag = entry.Key;
            }

            if (string.Equals(verticalActionRef.name, entry.Value))
            {
                KBMVerticalRichTextTag = entry.Key;
            }
        }
    }
    public override void RefreshButtonPrompt(int interactorID = 0, Controller specificController = null)
    {
        base.RefreshButtonPrompt(interactorID, specificController);

        Player playerRef = ReInput.players.GetPlayer(interactorID);
        Controller lastActiveController = playerRef.controllers.GetLastActiveController();

        // A controller passed in takes precedence over the player's last active one.
        if (specificController != null)
        {
            lastActiveController = specificController;
        }
        
        // With no controller at all, control falls through to the standard prompt below.
        if (lastActiveController != null)
        {
            bool isKBMController = lastActiveController.identifier.controllerType.IsKBM();

            if (isKBMController)
            {
                RichTextSpriteHelper.RichTextAxisContributionData contributionData = new RichTextSpriteHelper.RichTextAxisContributionData();
                string horizontalRichTextTag = RichTextSpriteHelper.ReplaceRichTextSpriteTags(KBMHorizontalRichTextTag, interactorID, null, true, false, contributionData, false);
                // The same contribution data object is reused, so the vertical pass sees
                // invertAxisDisplay set and the horizontal pass did not.
                contributionData.invertAxisDisplay = true;
                string verticalRichTextTag = RichTextSpriteHelper.ReplaceRichTextSpriteTags(KBMVerticalRichTextTag, interactorID, null, true, false, contributionData, false);

                horizontal.text = FilterRichTextSpriteTag(horizontalRichTextTag);
                vertical.text = FilterRichTextSpriteTag(verticalRichTextTag);
                KBMDisplayRoot.gameObject.SetActive(true);
                buttonPrompt.gameObject.SetActive(false);
                return;
            }
        }

        KBMDisplayRoot.gameObject.SetActive(false);
        buttonPrompt.gameObject.SetActive(true);
    }

    private string FilterRichTextSpriteTag(string input)
    {
        // Removes every slash, e.g. "a/b" becomes "ab".
        return input.Replace("/", string.Empty);
    }
}
