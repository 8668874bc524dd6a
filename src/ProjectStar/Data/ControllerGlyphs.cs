/*
 * Turns Rewired action ids into the sprite of the controller button or stick bound to them. The
 * first GetGlyphForPlatform call runs InitializePlatform, which picks a hardware map GUID for the
 * platform, caches Rewired joystick map instances for categories 1 and 2, and builds the SF Symbol
 * name lookup. Each later lookup finds the element map bound to the action and passes its element
 * id and axis range to GetGlyph. GetGlyph searches the serialized ControllerEntry list by GUID,
 * then that entry's GlyphEntry list by element id. GUIDs are memoized in a static cache shared by
 * all instances. Static helpers quote and unquote CSV cells and insert non-breaking spaces before
 * certain punctuation.
 */
using System;
using System.Collections.Generic;

using Rewired;
using Rewired.Platforms;

using UnityEngine;

using InputAction = Rewired.InputAction;

namespace ProjectStar.Data
{
    public class ControllerGlyphs : SingletonScriptableObject<ControllerGlyphs>
    {
        public static readonly string DS4ControllerName = "DUALSHOCK 4 Wireless Controller";
        public static readonly string XboxOneControllerName = "Xbox Wireless Controller";

        /// <summary>
        /// InitializePlatform reads the GUIDs of these hardware maps to choose the joystick layout
        /// for each platform.
        /// </summary>
        [SerializeField]
        public Rewired.Data.Mapping.HardwareJoystickMap PS4ControllerMap;

        [SerializeField]
        public Rewired.Data.Mapping.HardwareJoystickMap XboxControllerMap;

        [SerializeField]
        public Rewired.Data.Mapping.HardwareJoystickMap SwitchControllerMap;
        [SerializeField]
        public Rewired.Data.Mapping.HardwareJoystickMap MfiControllerMap;

        /// <summary>
        /// Glyph tables with one entry per hardware map; GetGlyph scans them in order and uses the
        /// first entry whose GUID matches.
        /// </summary>
        [SerializeField]
        private ControllerEntry[] controllers;

        [SerializeField]
        private int[] MFIElementIDs;

        [SerializeField]
        private int[] PS4ElementIDs;

        [SerializeField]
        private int[] XboxElementIDs;

        [SerializeField]
        private List<AppleSFSymbolNameToSprite> appleSFSymbolNameToSprites;

        /// <summary>
        /// Built from appleSFSymbolNameToSprites in InitializePlatform. Names must be unique,
        /// because Dictionary.Add throws on a repeated key.
        /// </summary>
        private Dictionary<string, Sprite> appleSFSymbolNameToSpriteMap;

        private Dictionary<string, Sprite> sfSymbolCache = new Dictionary<string, Sprite>();

        public Sprite WASDSprite;

        public Sprite keySprite;

        public Sprite keySpriteLong;

        public Sprite lmbSprite;

        public Sprite rmbSprite;

        public Sprite wmbSprite;

        public Sprite wmbUpSprite;

        public Sprite wmbDownSprite;

        public Sprite keySpriteEmpty;

        public Sprite keyInaccessibleSprite;

        public Sprite KeyLeftArrowSprite;

        public Sprite KeyRightArrowSprite;

        public Sprite KeyUpArrowSprite;

        public Sprite KeyDownArrowSprite;

        /// <summary>
        /// Set once by InitializePlatform and never reset here, so the platform passed on the first
        /// GetGlyphForPlatform call fixes the cached maps for this instance.
        /// </summary>
        private bool isInitialized = false;

        /// <summary>
        /// GUID used for the last lookup; the Switch path of GetGlyphForPlatform overwrites it with
        /// each controller's hardware GUID.
        /// </summary>
        private Guid joystickGuid;

        /// <summary>
        /// Map instances for action categories 1 and 2, built once and reused on every non-Switch
        /// lookup.
        /// </summary>
        private JoystickMap worldJoystickMap;
        private JoystickMap uiJoystickMap;

        /// <summary>
        /// Static, so every instance shares it; entries are added on a miss and never removed in
        /// this class.
        /// </summary>
        private static Dictionary<Rewired.Data.Mapping.HardwareJoystickMap, Guid> guidCache =
            new Dictionary<Rewired.Data.Mapping.HardwareJoystickMap, Guid>();

        private void InitializePlatform(Platform platform)
        {
            // Platforms not named in this switch leave joystickGuid unchanged.
            switch (platform)
            {
                case Platform.PS4:
                    joystickGuid = PS4ControllerMap.Guid;
                    break;
                case Platform.WindowsPlayer:
                    joystickGuid = XboxControllerMap.Guid;
                    break;
                case Platform.Switch:
                    joystickGuid = SwitchControllerMap.Guid;
                    break;
                case Platform.MacOSXPlayer:
                case Platform.Unknown:
                    joystickGuid = MfiControllerMap.Guid;
                    break;
                case Platform.iPhonePlayer:
                    joystickGuid = Guid.Empty;
                    break;
            }
            // Both maps are requested with layout 0 for the chosen GUID.
            worldJoystickMap =
                ReInput.mapping.GetJoystickMapInstance(
                    joystickGuid,
                    1,
                    0
                );
            uiJoystickMap =
                ReInput.mapping.GetJoystickMapInstance(
                    joystickGuid,
                    2,
                    0
                );

            appleSFSymbolNameToSpriteMap = new Dictionary<string, Sprite>();
            foreach (var appleSFSymbolNameToSprite in appleSFSymbolNameToSprites)
            {
                appleSFSymbolNameToSpriteMap.Add(appleSFSymbolNameToSprite.name, appleSFSymbolNameToSprite.sprite);
            }
            isInitialized = true;
        }

        /// <summary>
        /// Resolves an action id to a sprite. It picks the joystick map for the action's category,
        /// takes the first element map that carries the action, and hands that map's element id and
        /// axis range to GetGlyph. Returns null when no map or binding is found.
        /// </summary>
        public Sprite GetGlyphForPlatform(Platform platform, int actionId, Rewired.Controller controller)
        {
            if (!isInitialized)
            {
                InitializePlatform(platform);
            }
            InputAction action = ReInput.mapping.GetAction(actionId);
            int categoryId = action.categoryId;
            JoystickMap joystickMap;
            // On Switch the map is fetched on every call from the controller's own hardware GUID
            // and the action's category, instead of from the cached maps.
            if (platform == Platform.Switch)
            {
                joystickGuid = controller.hardwareTypeGuid;
                joystickMap = ReInput.mapping.GetJoystickMapInstance(
                    joystickGuid,
                    categoryId,
                    0
                );
            }
            else
            {
                joystickMap = worldJoystickMap;
                // Any category other than 2 uses the category-1 map.
                if (categoryId == 2)
                {
                    joystickMap = uiJoystickMap;
                }
            }
            if (joystickMap == null)
            {
                return null;
            }
            ActionElementMap aem = null;

            // For these four action ids an axis binding is looked for first, so an axis glyph wins
            // over a button bound to the same action. Other ids, and misses here, fall through to
            // the general element search.
            if (actionId == 0 ||
                actionId == 1 ||
                actionId == 26 ||
                actionId == 27)
            {
                aem =
                    (joystickMap as ControllerMapWithAxes).GetFirstAxisMapWithAction(actionId, false);
            }

            if (aem == null)
            {
                aem =
                    joystickMap.GetFirstElementMapWithAction(actionId, false);
            }

            if (aem == null)
            {
                return null;
            }

            int elementIdentifierId = aem.elementIdentifierId;
            AxisRange axisRange = aem.axisRange;

            return GetGlyph(joystickGuid, elementIdentifierId, axisRange);
        }

        /// <summary>
        /// Returns the glyph from the first entry that has a joystick set and a matching GUID, or
        /// null when none matches.
        /// </summary>
        public Sprite GetGlyph(Guid joystickGuid, int elementIdentifierId, AxisRange axisRange)
        {
            for (int i = 0; i < controllers.Length; i++)
            {
                if (controllers[i] == null)
                {
                    continue;
                }
                if (controllers[i].joystick == null)
                {
                    continue;
                }
                if (controllers[i].Guid != joystickGuid)
                {
                    continue;
                }
                return controllers[i].GetGlyph(elementIdentifierId, axisRange);
            }

            return null;
        }

        /// <summary>
        /// Returns the ControllerInfo stored for the GUID, adding one with empty id and name lists
        /// when it is absent.
        /// </summary>
        private ControllerInfo GetControllerInfo(
            ref Dictionary<Guid, ControllerInfo> dict,
            Guid guid
        )
        {
            ControllerInfo cm;
            if (!dict.TryGetValue(guid, out cm))
            {
                cm = new ControllerInfo
                {
                    elementIdentifierIds = new System.Collections.Generic.List<int>(),
                    elementIdentifierNames = new System.Collections.Generic.List<string>()
                };
                dict.Add(guid, cm);
            }

            return cm;
        }

        [System.Serializable]
        private class ControllerEntry
        {
            public Rewired.Data.Mapping.HardwareJoystickMap joystick;
            public GlyphEntry[] glyphs;

            /// <summary>
            /// Read through the static GUID cache rather than from the map each time.
            /// </summary>
            public Guid Guid { get { return GetGuidFromCache(joystick); } }

            /// <summary>
            /// The first glyph entry with a matching element id decides the result, so later
            /// entries with the same id are never reached.
            /// </summary>
            public Sprite GetGlyph(int elementIdentifierId, AxisRange axisRange)
            {
                if (glyphs == null)
                {
                    return null;
                }
                for (int i = 0; i < glyphs.Length; i++)
                {
                    if (glyphs[i] == null)
                    {
                        continue;
                    }
                    if (glyphs[i].elementIdentifierId != elementIdentifierId)
                    {
                        continue;
                    }
                    return glyphs[i].GetGlyph(axisRange);
                }

                return null;
            }
        }

        [System.Serializable]
        private class GlyphEntry
        {
            public int elementIdentifierId;
            public string elementIdentifierName;
            public Sprite glyph;
            public Sprite glyphPos;
            public Sprite glyphNeg;

            /// <summary>
            /// Full uses the base glyph. Positive and Negative prefer their own sprite and fall
            /// back to the base glyph when theirs is unset. Any other range gives null.
            /// </summary>
            public Sprite GetGlyph(AxisRange axisRange)
            {
                switch (axisRange)
                {
                    case AxisRange.Full:
                        return glyph;
                    case AxisRange.Positive:
                        if (glyphPos != null)
                        {
                            return glyphPos;
                        }
                        else
                        {
                            return glyph;
                        }
                    case AxisRange.Negative:
                        if (glyphNeg != null)
                        {
                            return glyphNeg;
                        }
                        else
                        {
                            return glyph;
                        }
                }
                return null;
            }
        }

        [System.Serializable]
        private class AppleSFSymbolNameToSprite
        {
            public string name;
            public Sprite sprite;
        }

        /// <summary>
        /// Reverses StringToCSVCell. It strips one pair of enclosing quotes when the text both
        /// starts and ends with a quote, turns each doubled quote into one, and turns the two
        /// characters backslash and n into a line feed. Example: the cell "say ""hi""" becomes say
        /// "hi".
        /// </summary>
        public static string CSVCellToString(string str)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(str);
            if (str.IndexOf('"') == 0 && str.LastIndexOf('"') == str.Length - 1)
            {
                sb.Remove(0, 1);
                sb.Remove(sb.Length - 1, 1);
            }
            sb.Replace("\"\"", "\"");
            sb.Replace("\\n", "\n");
            return sb.ToString();
        }

        /// <summary>
        /// Quotes the text only when it holds a comma, quote, carriage return or line feed. Inside
        /// the quotes, each quote is doubled and each line feed becomes a backslash followed by n,
        /// while carriage returns are kept. Example: say "hi" becomes "say ""hi""". Text without
        /// these characters comes back unchanged.
        /// </summary>
        public static string StringToCSVCell(string str)
        {
            if (str.Contains(",") ||
                str.Contains("\"") ||
                str.Contains("\r") ||
                str.Contains("\n"))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("\"");
                foreach (char nextChar in str)
                {
                    if (nextChar == '"')
                    {
                        sb.Append("\"\"");
                    }
                    else if (nextChar == '\n')
                    {
                        sb.Append("\\n");
                    }
                    else
                    {
                        sb.Append(nextChar);
                    }
                }
                sb.Append("\"");
                return sb.ToString();
            }
            return str;
        }

        /// <summary>
        /// Replaces a space with a non-breaking space (U+00A0) when the next character is ;, !, :
        /// or ?, so the punctuation stays on the same line as the word before it. In "Oui !", only
        /// the space changes. A trailing space is left as it is.
        /// </summary>
        public static string ConvertNBSP(string str)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                char ch = str[i];
                if (ch == ' ' &&
                    ((i + 1) < str.Length))
                {
                    char nextCh = str[i + 1];
                    if (nextCh == ';' ||
                        nextCh == '!' ||
                        nextCh == ':' ||
                        nextCh == '?')
                    {
                        ch = '\u00A0';
                    }
                }
                sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads the GUID from the map only on a cache miss and stores it for later calls.
        /// </summary>
        private static Guid GetGuidFromCache(Rewired.Data.Mapping.HardwareJoystickMap joystickMap)
        {
            Guid guid;
            if (guidCache.TryGetValue(joystickMap, out guid))
            {
                return guid;
            }

            guid = joystickMap.Guid;
            guidCache.Add(joystickMap, guid);

            return guid;
        }

        /// <summary>
        /// Created only by GetControllerInfo, which fills the two lists and leaves the name and
        /// GUID at their defaults.
        /// </summary>
        private class ControllerInfo
        {
            public string controllerName;
            public Guid controllerGUID;
            public System.Collections.Generic.List<int> elementIdentifierIds;
            public System.Collections.Generic.List<string> elementIdentifierNames;
        }
    }
}
