using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Gardaro;

using TMPro;
using Rewired;


using System.Text;
using System.Text.RegularExpressions;

public static class RichTextSpriteHelper
{
    public static TMP_SpriteAsset currPlatformControllerSpriteAsset = null;
    /// <summary>
    /// These are shared static buffers. The results are overwritten on the next call, so the
    /// methods are not reentrant.
    /// </summary>
    private static List<string> tmpTagList = new List<string>();
    private static List<string> tmpButtonNameList = new List<string>(2); // most situations it's just one button, but could be also a KB+M combination scenario. could also extend to combo keys, but not bother at the moment
    public static List<ActionElementMap> tmpElementMapList = new List<ActionElementMap>();
    public struct RichTextAxisContributionData
    {
        public Pole axisContribution;
        public bool showOnlyAxisContributionRichText;
        public bool showAllAxisContributionRichText;
        public bool invertAxisDisplay;
    }


    /// <summary>
    /// Returns every "&lt;...&gt;" substring, including ordinary rich-text tags. Callers filter
    /// them against the tag database.
    /// </summary>
    public static List<string> ExtractTags(string str)
    {
        tmpTagList.Clear();
        if (str != null)
        {
            string pattern = @"<[^>]*>";
            MatchCollection matches = Regex.Matches(str, pattern);
            foreach (Match match in matches)
            {
                tmpTagList.Add(match.Value);
            }
        }
        // The same list instance is returned each time, so callers must finish with it before
        // calling again.
        return tmpTagList;
    }

    /// <summary>
    /// Replaces each action tag with glyphs for every player's controller, joined by '/' and
    /// skipping duplicate sprite sets.
    /// </summary>
    public static string ReplaceRichTextSpriteTagsAllPlayers(string str, bool showAllPossibleGlpyh = true)
    {
        List<string> tags = ExtractTags(str);
        StringBuilder stringBuilder = new StringBuilder();

        foreach (string tag in tags)
        {
            if (RichTextTagDatabase.Instance.dictionary.TryGetValue(tag, out var actionName))
            {
                // for this function, use this list as a filter for any detected sprites we add (to not add the same sprites multiple times if multiple users are using same controller type)
                List<string> spriteNameFilterList = new List<string>();

                IEnumerable<GameEntity> playerGameEntities = Contexts.sharedInstance.game.GetGroup(GameMatcher.PlayerId);
                foreach (GameEntity gameEntity in playerGameEntities)
                {
                    int playerId = gameEntity.playerId.value;
                    Player rPlayer = ReInput.players.GetPlayer(playerId);
                    Controller controller = rPlayer.controllers.Controllers.FirstOrDefault();
                    if (controller != null)
                    {
                        // for special cases where Rewired doesn't update "last active controller":
                        // this needs to be here, because if Rewired last active controller doesn't refresh because of *reasons*, then the controller will show up wrong after you return to the game.
                        Controller updatedCtrl = rPlayer.controllers.GetLastActiveController();
                        // The last active controller is used only when the player owns more than
                        // one controller.
                        if (rPlayer.controllers.Controllers.Count() > 1 && updatedCtrl != null)
                        {
                            controller = updatedCtrl;
                        }

                        if (AddressableSingletonScriptableObject<GameConfig>.Instance.development.disableGlyphs)
                        {
                            str = str.Replace(tag, AddressableSingletonScriptableObject<GameConfig>.Instance.development.replacementGlyphText);
                        }
                        else
                        {
                            bool isKBMController = controller.identifier.controllerType.IsKBM();

                            // The last argument is false, so only maps that are enabled are
                            // gathered.
                            rPlayer.controllers.maps.GetElementMapsWithAction(actionName, false, tmpElementMapList);

                            // order these by relevancy
                            tmpButtonNameList.Clear();
                            foreach (ActionElementMap execMap in tmpElementMapList)
                            {
                                if (isKBMController)
                                {
                                    // if there are multiple possible KB+M bindings, still take the first one. because it's too messy to take them all.
                                    if (execMap.controllerMap.controllerType.IsKBM())
                                    {
                                        tmpButtonNameList.Add(execMap.elementIdentifierName);
                                    }
                                }
                                else
                                {
                                    // iterate once for the highest priority- check for same hardware type guid                               
                                    if (execMap.controllerMap.controller.hardwareTypeGuid == controller.hardwareTypeGuid)
                                    {
                                        // if same hardware type guid, take the first map with a matching action name. Otherwise, take this one
                                        ActionElementMap sameHardwareMap = tmpElementMapList.Find(item => string.Equals(item.actionDescriptiveName, actionName) && item.controllerMap.hardwareGuid == controller.hardwareTypeGuid);
                                        if (sameHardwareMap != null)
                                        {
                                            tmpButtonNameList.Add(sameHardwareMap.elementIdentifierName);
                                            break;
                                        }
                                        tmpButtonNameList.Add(execMap.elementIdentifierName);
                                        break;
                                    }
                                }
                            }
                            for (int i = 0; i < tmpButtonNameList.Count; i++)
                            {
                                string spriteAssetName = AddressableSingletonScriptableObject<RichTextSpriteAssetReference>.Instance.GetCurrPlatformSprites(playerId, controller).name;
                                if (spriteNameFilterList.Contains(spriteAssetName) && isKBMController == false)
                                {
                                    // if we want to avoid multiple users on same controller using the same sprite, and we weren't looking for KB+M,
                                    // then don't add to the string that we build at the end. but, we still add to the actual filter list of course, so that it has memory of all the things we looked for
                                }
                                else
                                {
                                    // Length > 1 puts a separator only after some glyph is already
                                    // there, including glyphs from an earlier player for the same
                                    // tag. The '&' evaluates both sides without short-circuiting.
                                    if (stringBuilder.Length > 1 & showAllPossibleGlpyh)
                                    {
                                        stringBuilder.Append('/');
                                    }
                                    stringBuilder.Append($"<sprite=\"{spriteAssetName}\" name=\"{tmpButtonNameList[i]}\">");
                                }
                                spriteNameFilterList.Add(spriteAssetName);

                                if (showAllPossibleGlpyh == false)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                // Replace changes every copy of this tag at once, so repeated tags in the list
                // find nothing left to replace.
                str = str.Replace(tag, stringBuilder.ToString());
                stringBuilder.Clear();
            }
        }
        return str;
    }

    /// <summary>
    /// Replaces each action tag with one player's controller glyphs. Other known tags become NG+
    /// suffixes.
    /// </summary>
    public static string ReplaceRichTextSpriteTags(string str, int playerId, Controller specificController = null, bool showAllPossibleGlpyh = true, bool allowSpriteTint = false, System.Nullable<RichTextAxisContributionData> axisContributionData = null, bool showMouseGlyphFirst = false)
    {
        List<string> tags = ExtractTags(str);
        foreach (string tag in tags)
        {
            if (RichTextTagDatabase.Instance.dictionary.TryGetValue(tag, out var actionName))
            {
                Player rPlayer = ReInput.players.GetPlayer(playerId);
                Controller controller = null;
                if (rPlayer != null)
                {
                    controller = rPlayer.controllers.GetLastActiveController();
                }
                // A passed controller takes priority over the last active one.
                if (specificController != null)
                {
                    controller = specificController;
                }
                if (controller == null)
                {
                    // If rPlayer is null and no controller was passed in, this line dereferences
                    // it.
                    controller = rPlayer.controllers.Controllers.FirstOrDefault();
                }

                bool isKBMController = false;
                if (AddressableSingletonScriptableObject<GameConfig>.Instance.development.disableGlyphs)
                {
                    str = str.Replace(tag, AddressableSingletonScriptableObject<GameConfig>.Instance.development.replacementGlyphText);
                }
                else if (controller == null) 
                {
                    // A space keeps the text spacing when there is no controller to draw.
                    str = str.Replace(tag, " ");
                }
                else
                {
                    if (controller.identifier.controllerType.IsKBM())
                    {
                        isKBMController = true;
                    }

                    rPlayer.controllers.maps.GetElementMapsWithAction(actionName, false, tmpElementMapList);

                    // order by relevancy
                    InputAction inputAction = ReInput.mapping.GetAction(actionName);

                    bool positiveDisplayed = false;
                    bool negativeDisplayed = false;

                    tmpButtonNameList.Clear();
                    foreach (ActionElementMap execMap in tmpElementMapList)
                    {
                        if (isKBMController)
                        {
                            // if there are multiple possible KB+M bindings, still take the first one. because it's too messy to take them all.
                            if (execMap.controllerMap.controllerType.IsKBM())
                            {
                                // For axis actions, the order keeps the negative pole first, then
                                // the positive pole. The invert flag reverses that order. Only one
                                // element per pole is kept.
                                if (inputAction.type == InputActionType.Axis && axisContributionData != null)
                                {
                                    var axisData = (RichTextAxisContributionData)axisContributionData;
                                    if (axisData.showOnlyAxisContributionRichText && execMap.axisContribution != axisData.axisContribution)
                                    {
                                        continue;
                                    }
                                    if (axisData.showAllAxisContributionRichText == false)
                                    {
                                        if (execMap.axisContribution == Pole.Positive && positiveDisplayed == false)
                                        {
                                            // we are using an axis, but we aren't showing both directions of an axis, and we haven't added the sprite for it yet. so, we'll do it first
                                            if (axisData.invertAxisDisplay)
                                            {
                                                tmpButtonNameList.Insert(0, execMap.elementIdentifierName);
                                            }
                                            else
                                            {
                                                tmpButtonNameList.Add(execMap.elementIdentifierName);
                                            }
                                            positiveDisplayed = true;
                                            continue;
                                        }
                                        else if (execMap.axisContribution == Pole.Negative && negativeDisplayed == false)
                                        {
                                            if (axisData.invertAxisDisplay)
                                            {
                                                tmpButtonNameList.Add(execMap.elementIdentifierName);
                                            }
                                            else
                                            {
                                                tmpButtonNameList.Insert(0, execMap.elementIdentifierName);
                                            }
                                            negativeDisplayed = true;
                                            continue;
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                }
                                // happened once: if we use Enter to skip rich text (there are two enter buttons on keyboard instead of one) - we only need one enter
                                if ((inputAction.id == 14
                                    || inputAction.id == 78)
                                    && execMap.keyCode == KeyCode.Return)
                                {
                                    continue;
                                }

                                // Mouse bindings can be moved to the front so that a mouse glyph
                                // comes before keyboard ones.
                                if (showMouseGlyphFirst && execMap.controllerMap.controllerType == ControllerType.Mouse)
                                {
                                    tmpButtonNameList.Insert(0, execMap.elementIdentifierName);
                                }
                                else
                                {
                                    tmpButtonNameList.Add(execMap.elementIdentifierName);
                                }
                            }
                        }
                        else
                        {
                            // iterate once for the highest priority- check for same hardware type guid                               
                            if (execMap.controllerMap.controller.hardwareTypeGuid == controller.hardwareTypeGuid)
                            {
                                // if same hardware type guid, check if any matches the same hardware. Otherwise, take the first one
                                ActionElementMap sameHardwareMap = tmpElementMapList.Find(item => string.Equals(item.actionDescriptiveName, actionName) && item.controllerMap.hardwareGuid == controller.hardwareTypeGuid);
                                if (sameHardwareMap != null)
                                {
                                    tmpButtonNameList.Add(sameHardwareMap.elementIdentifierName);
                                    break;
                                }
                                tmpButtonNameList.Add(execMap.elementIdentifierName);
                                break;
                            }
                        }
                    }


                    string finalStr = "";
                    for (int i = 0; i < tmpButtonNameList.Count; i++)
                    {
                        string spriteAssetName = AddressableSingletonScriptableObject<RichTextSpriteAssetReference>.Instance.GetCurrPlatformSprites(playerId, controller).name;
                        string spriteTintStr = allowSpriteTint ? "tint=1" : string.Empty;
                        finalStr += $"<sprite=\"{spriteAssetName}\" name=\"{tmpButtonNameList[i]}\" {spriteTintStr}>";

                        // A separator goes only between entries, never after the last one.
                        if (i + 1 < tmpButtonNameList.Count & showAllPossibleGlpyh)
                        {
                            finalStr += '/';
                        }

                        if (showAllPossibleGlpyh == false)
                        {
                            break;
                        }
                    }

                    str = str.Replace(tag, finalStr);
                }
            }
            // add extra numbers based on game config data
            else if (tag == RichTextTagDatabase.Instance.currentNGPlusTag)
            {
                str = str.Replace(tag, GameplayHelper.GetNGPlusLevelSuffix());
            }
            else if (tag == RichTextTagDatabase.Instance.highestNGPlusTag)
            {
                str = str.Replace(tag, GameplayHelper.GetNGPlusHighestLevelSuffix());
            }
            else if (tag == RichTextTagDatabase.Instance.NGPlusPopupLevelTag)
            {
                str = str.Replace(tag, GameplayHelper.GetNGPlusUnlockedPopupSuffix());
            }
        }
        return str;
    }

    // FInal not-so-performance optimized but checked version - removes duplicate entries, e.g. "<Mouse/E/Left/Return/Space>" might become "<Mouse/E/Left>" for appearance and clarity
    public static string RemoveDuplicateButtonGlyphEntries(string inputString)
    {
        // Distinct keeps the first occurrence of each entry and their order. For example, "A/B/A"
        // becomes "A/B".
        IEnumerable<string> entries = inputString.Split("/").Distinct();
        StringBuilder stringBuilder = new StringBuilder();
        int totalNumEntries = entries.Count();
        int i = 0;
        foreach (string entry in entries)
        {
            i++;
            stringBuilder.Append(entry);
            if (totalNumEntries != 1 && i < totalNumEntries)
            {
                stringBuilder.Append('/');
            }
        }
        return stringBuilder.ToString();
    }

    public static void InitStaticFields()
    {

    }
}
