/*
 * Persists keyboard and mouse controller maps as XML strings in the save game's keybind settings,
 * through Rewired's UserDataStore hooks, instead of PlayerPrefs. Saving takes the
 * keyboard-and-mouse player from ControllerManager, stores each map's XML in
 * saveKeybindsSettings.controllerMapData.container under a versioned key together with a comma
 * list of the user-assignable action ids, and then calls SaveSettings to write the settings. Load
 * looks up keyboard and mouse maps for every category and layout, parses them, adds default
 * bindings for actions that did not exist at save time and reapplies each player's layout manager.
 * isEnabled gates Save, Load and the SaveControllerData and LoadControllerData overloads; player
 * data and input behaviors are neither saved nor loaded.
 */
namespace Rewired.Data {

	using UnityEngine;
    using System;
    using System.Text;
    using System.Collections.Generic;
    using Rewired;
    using Gardaro;

    /// <summary>
    /// Stores keybinds in the keybind settings of the save game.
    /// </summary>
    public class UserDataStore_SaveKeyBinds : UserDataStore {

        private const string thisScriptName = "UserDataStore_SaveKeyBinds";
        private const string logPrefix = "Gardaro: ";
        private const string editorLoadedMessage =
            "\n***IMPORTANT:*** Changes made to the Rewired Input Manager configuration after the last time XML data was saved WILL NOT be used because the loaded old saved data has overwritten " +
            "these values. If you change something in the Rewired Input Manager such as a Joystick Map or Input Behavior settings, you will not see these changes reflected in the current configuration. " +
            "Clear cq3_keybinds.dat using the inspector option on the UserDataStore_SaveKeyBinds component.";

		// WARNING: Do not change these values after you release the game as you will break saved data for your users!

        /// <summary>
        /// If you ever change the key format of ControllerMap PlayerPrefs keys, you can use this to support
        /// backwards compatibility by driving loading from this version number instead of from using the latest code.
        /// When loading, it first tries the current version and then works its supported list backwards
        /// until it finds the version that stored the data.
        /// When saving, it always saves with the latest key version format.
        /// Corresponds to a rearrangement in the prefs key inner workings.
        /// </summary>
		private const int controllerMapPPKeyVersion_original = 0;
        /// <summary>
        /// Total number of prefs key versions - 1.
        /// </summary>
        private const int controllerMapPPKeyVersion = controllerMapPPKeyVersion_original;

        /// <summary>
        /// Should this script be used? If disabled, nothing will be saved or loaded.
        /// </summary>
        [SerializeField]
        [Tooltip("Should this script be used? If disabled, nothing will be saved or loaded.")]
        private bool isEnabled = true;

        /// <summary>
        /// The PlayerPrefs key prefix. Change this to change how keys are stored in PlayerPrefs.
        /// Changing this will make saved data already stored with the old key no longer accessible.
        /// </summary>
        [SerializeField]
        [Tooltip("The PlayerPrefs key prefix. Change this to change how keys are stored in PlayerPrefs. Changing this will make saved data already stored with the old key no longer accessible.")]
        private string playerPrefsKeyPrefix = "CatQuestInputData";

        /// <summary>
        /// Cache of the user-assignable action ids; NonSerialized keeps Unity from storing it, and
        /// once built it is not rebuilt for this component's lifetime.
        /// </summary>
        [System.NonSerialized]
        private List<int> __allActionIds;
        [System.NonSerialized]
        private string __allActionIdsString;

        #region Public Properties

        /// <summary>
        /// Should this script be used? If disabled, nothing will be saved or loaded.
        /// </summary>
        public bool IsEnabled {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        /// <summary>
        /// The PlayerPrefs key prefix. Change this to change how keys are stored in PlayerPrefs.
        /// Changing this will make saved data already stored with the old key no longer accessible.
        /// </summary>
        public string PlayerPrefsKeyPrefix {
            get { return playerPrefsKeyPrefix; }
            set { playerPrefsKeyPrefix = value; }
        }

        /// <summary>
        /// Collects the ids of actions marked userAssignable, in the order Rewired lists them, and
        /// caches the list on first use.
        /// </summary>
        private List<int> allActionIds {
            get {
                if (__allActionIds != null) return __allActionIds;

                var result = new List<int>();
                var allActions = ReInput.mapping.Actions;
                for (int i = 0; i < allActions.Count; i++) {
                    if (!allActions[i].userAssignable) continue;
                    result.Add(allActions[i].id);
                }
                __allActionIds = result;
                return result;
            }
        }

        /// <summary>
        /// Joins the ids with commas, e.g. ids 2, 5 and 9 give "2,5,9". The cache check uses
        /// IsNullOrEmpty, so when no action is user-assignable the empty string is rebuilt on each
        /// read.
        /// </summary>
        private string allActionIdsString {
            get {
                if (!string.IsNullOrEmpty(__allActionIdsString)) return __allActionIdsString;

                var sb = new StringBuilder();

                var allActionIds = this.allActionIds;
                for (int i = 0; i < allActionIds.Count; i++) {
                    if (i > 0) sb.Append(",");
                    sb.Append(allActionIds[i]);
                }

                __allActionIdsString = sb.ToString();
                return __allActionIdsString;
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Saves only the keyboard-and-mouse player's maps and then writes the settings, via
        /// SaveAll.
        /// </summary>
        public override void Save() {
            if (!isEnabled) {
                Debug.LogWarning(logPrefix + thisScriptName + " is disabled and will not save any data.", this);
                return;
            }
            SaveAll();
        }

        /// <summary>
        /// Stores this controller's maps for one player and writes the settings immediately.
        /// </summary>
        public override void SaveControllerData(int playerId, ControllerType controllerType, int controllerId) {
            if (!isEnabled) {
                Debug.LogWarning(logPrefix + thisScriptName + " is disabled and will not save any data.", this);
                return;
            }
            SaveControllerDataNow(playerId, controllerType, controllerId);
        }

        /// <summary>
        /// Runs the per-player save for each player, so SaveSettings is called once per player.
        /// </summary>
        public override void SaveControllerData(ControllerType controllerType, int controllerId) {
            if (!isEnabled) {
                Debug.LogWarning(logPrefix + thisScriptName + " is disabled and will not save any data.", this);
                return;
            }
            SaveControllerDataNow(controllerType, controllerId);
        }

        // not saving
        public override void SavePlayerData(int playerId) {
            Debug.LogWarning("Player Data is not saved. Will be only saving controller map data.");
        }

        // not saving
        public override void SaveInputBehavior(int playerId, int behaviorId) {
            Debug.LogWarning("Input Behaviour is not saved. Will be only saving controller map data.");
        }

        /// <summary>
        /// Returns the total number of maps added across all players.
        /// </summary>
        private int LoadAll() {
            int count = 0;
            var players = ReInput.players.AllPlayers;
            for (int i = 0; i < players.Count; i++) {
                count += LoadPlayerDataNow(players[i]);
            }
            return count;
        }

        /// <summary>
        /// Only keyboard and mouse with controller id 0 are loaded, matching SaveControllerMap,
        /// which never stores joystick maps.
        /// </summary>
        private int LoadPlayerDataNow(Player player) {
            if (player == null) return 0;
            int count = 0;
            count += LoadControllerMaps(player.id, ControllerType.Keyboard, 0); // load keyboard maps
            count += LoadControllerMaps(player.id, ControllerType.Mouse, 0);    // load mouse maps
            RefreshLayoutManager(player.id);
            return count;
        }

        /// <summary>
        /// Forwards to the per-player overload for each player in ReInput.players.Players.
        /// </summary>
        private int LoadControllerDataNow(ControllerType controllerType, int controllerId) {
            int count = 0;
            foreach (var player in ReInput.players.Players) {
                LoadControllerDataNow(player.id, controllerType, controllerId);
            }
            return count;
        }

        private int LoadControllerDataNow(int playerId, ControllerType controllerType, int controllerId) {
            int count = 0;
            count += LoadControllerMaps(playerId, controllerType, controllerId);
            RefreshLayoutManager(playerId);
            return count;
        }

        // not loading
        public override void LoadPlayerData(int playerId) {
            Debug.LogWarning("Player data is not saved. Will be only loading controller map data.");
        }

        // not loading
        public override void LoadInputBehavior(int playerId, int behaviorId) {
            Debug.LogWarning("Input Behaviour is not saved. Will be only loading controller map data.");
        }

        public override void Load() {

            if (!isEnabled) {
                Debug.LogWarning(logPrefix + thisScriptName + " is disabled and will not load any data.", this);
				return;
			}
		
            LoadAll();
        }
		
		public override void LoadControllerData(int playerId, ControllerType controllerType, int controllerId) {
            if (!isEnabled) {
                Debug.LogWarning(logPrefix + thisScriptName + " is disabled and will not load any data.", this);
				return;
			}
			
            LoadControllerDataNow(playerId, controllerType, controllerId);
		}
		
		public override void LoadControllerData(ControllerType controllerType, int controllerId) {
            if (!isEnabled) {
                Debug.LogWarning(logPrefix + thisScriptName + " is disabled and will not load any data.", this);
				return;
			}
			
            LoadControllerDataNow(controllerType, controllerId);
		}

        /// <summary>
        /// These overrides are empty, so initialization and controller connect or disconnect events
        /// trigger no load or save in this class.
        /// </summary>
        protected override void OnInitialize() {
        }
        protected override void OnControllerConnected(ControllerStatusChangedEventArgs args) {
        }
        protected override void OnControllerPreDisconnect(ControllerStatusChangedEventArgs args) {
        }
        protected override void OnControllerDisconnected(ControllerStatusChangedEventArgs args) {
        }

        #endregion

        /// <summary>
        /// Stores the map's XML in the settings container without calling SaveSettings, so it is
        /// written out only by a later save that does. Null maps and unknown player ids are
        /// ignored.
        /// </summary>
        public override void SaveControllerMap(int playerId, ControllerMap controllerMap) {
            if (controllerMap == null) return;
            var player = ReInput.players.GetPlayer(playerId);
            if (player == null) return;

            SaveControllerMap(player, controllerMap);
        }

        /// <summary>
        /// Returns the stored map with defaults for new actions added, without assigning it to the
        /// player; null when the player or stored data is missing or the XML does not parse.
        /// </summary>
        public override ControllerMap LoadControllerMap(int playerId, ControllerIdentifier controllerIdentifier, int categoryId, int layoutId) {
            var player = ReInput.players.GetPlayer(playerId);
            if (player == null) return null;
            
            return LoadControllerMap(player, controllerIdentifier, categoryId, layoutId);
        }

        #region Private Methods

        /// <summary>
        /// Tries every map category against every layout for the controller's type; e.g. 2
        /// categories and 3 layouts make 6 lookups, and count is the number of stored maps found
        /// and added. Returns 0 when the player or controller is absent.
        /// </summary>
        private int LoadControllerMaps(int playerId, ControllerType controllerType, int controllerId) {
            int count = 0;
            var player = ReInput.players.GetPlayer(playerId);
            if (player == null) return count;

            var controller = ReInput.controllers.GetController(controllerType, controllerId);
            if (controller == null) return count;

            var categories = ReInput.mapping.MapCategories;
            for (int i = 0; i < categories.Count; i++) {
                var category = categories[i];
                var layouts = ReInput.mapping.MapLayouts(controller.type);
                for (int j = 0; j < layouts.Count; j++) {
                    var layout = layouts[j];
                    // Keys are shared by all players, so the stored map is looked up through the first player
                    ControllerMap controllerMap = LoadControllerMap(ReInput.players.GetPlayer(0), controller.identifier, category.id, layout.id);
                    // Combinations with no stored XML are skipped, leaving whatever map the player
                    // already has for them untouched.
                    if (controllerMap == null) continue;
                    player.controllers.maps.AddMap(controller, controllerMap);
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Looks up the stored XML, parses it for the controller type, then fills in default
        /// bindings for actions missing from the saved action-id list.
        /// </summary>
        private ControllerMap LoadControllerMap(Player player, ControllerIdentifier controllerIdentifier, int categoryId, int layoutId) {
            if (player == null) return null;

            string xml = GetControllerMapXml(player, controllerIdentifier, categoryId, layoutId);
            if (string.IsNullOrEmpty(xml)) return null;

            ControllerMap controllerMap = ControllerMap.CreateFromXml(controllerIdentifier.controllerType, xml);
            if (controllerMap == null) return null;

            // The saved id list is shared by all maps, so each map is compared against the set of
            // actions that existed at the last save.
            List<int> knownActionIds = GetControllerMapKnownActionIds(player, controllerIdentifier, categoryId, layoutId);
            AddDefaultMappingsForNewActions(controllerIdentifier, controllerMap, knownActionIds);
            return controllerMap;
        }

        /// <summary>
        /// The map XML must be in the settings container before SaveSettings runs, so that the
        /// written settings include the new maps.
        /// </summary>
        private void SaveAll() {
            SavePlayerDataNow(SingletonMonoBehaviour<global::ControllerManager>.Instance.GetKBMPlayerID());
            SingletonMonoBehaviour<global::SaveGameManager>.Instance.saveKeybindsSettings.SaveSettings();
        }
        
        private void SavePlayerDataNow(int playerId) {
            SavePlayerDataNow(ReInput.players.GetPlayer(playerId));
        }

        private void SavePlayerDataNow(Player player) {
            if (player == null) return;
            PlayerSaveData playerData = player.GetSaveData(false);
			SaveControllerMaps(player, playerData);
        }

        private void SaveControllerDataNow(int playerId, ControllerType controllerType, int controllerId) {
            SaveControllerMaps(playerId, controllerType, controllerId);
            SingletonMonoBehaviour<global::SaveGameManager>.Instance.saveKeybindsSettings.SaveSettings();
        }

        private void SaveControllerDataNow(ControllerType controllerType, int controllerId) {
            foreach (var player in ReInput.players.Players) {
                SaveControllerDataNow(player.id, controllerType, controllerId);
            }
        }

        /// <summary>
        /// Walks every controller map in the player's save data; joystick maps are filtered out
        /// later in SaveControllerMap.
        /// </summary>
        private void SaveControllerMaps(Player player, PlayerSaveData playerSaveData) {
            foreach (var data in playerSaveData.AllControllerMapSaveData) {
                SaveControllerMap(player, data.map);
            }
        }

        /// <summary>
        /// Skips players that do not hold this controller, so each player saves maps only for
        /// controllers assigned to it.
        /// </summary>
        private void SaveControllerMaps(int playerId, ControllerType controllerType, int controllerId) {
            var player = ReInput.players.GetPlayer(playerId);
            if (player == null) return;
            if (!player.controllers.ContainsController(controllerType, controllerId)) return;
            ControllerMapSaveData[] mapDatas = player.controllers.maps.GetMapSaveData(controllerType, controllerId, true);
			if(mapDatas == null) return;
			for(int i = 0; i < mapDatas.Length; i++) {
				SaveControllerMap(player, mapDatas[i].map);
			}
		}

        private void SaveControllerMap(Player player, ControllerMap controllerMap) {
            if (controllerMap.controllerType == ControllerType.Joystick) return; // joystick maps are not saved, only keyboard and mouse maps

            var saveData = SingletonMonoBehaviour<global::SaveGameManager>.Instance.saveKeybindsSettings;
            // Keys are always written with the current key version, controllerMapPPKeyVersion.
            string key = GetControllerMapPlayerPrefsKey(player, controllerMap.controller.identifier, controllerMap.categoryId, controllerMap.layoutId, controllerMapPPKeyVersion);		
		    // Indexer assignment replaces any XML stored earlier under the same key.
		    saveData.controllerMapData.container[key] = controllerMap.ToXmlString();
            // The current action-id list is stored with every map save; on load, ids missing from
            // it are treated as actions added since that save.
            saveData.allActionIdsString = allActionIdsString;
        }

        /// <summary>
        /// The player is ignored and all players share the "|allPlayers" base, so maps for the same
        /// controller, category and layout share one key across players, and LoadControllerMaps
        /// reads them through player 0.
        /// </summary>
        private string GetBasePlayerPrefsKey(Player player) {
            return playerPrefsKeyPrefix + "|allPlayers";
        }

        /// <summary>
        /// With the default prefix, a keyboard map for category 0 and layout 0 gets
        /// "CatQuestInputData|allPlayers|dataType=ControllerMap|kv=0|controllerMapType=KeyboardMap|categoryId=0|layoutId=0|hardwareGuid="
        /// followed by the hardware type GUID.
        /// </summary>
        private string GetControllerMapPlayerPrefsKey(
            Player player, ControllerIdentifier controllerIdentifier, int categoryId, int layoutId, int ppKeyVersion
        ) {
            return GetBasePlayerPrefsKey(player) + "|dataType=ControllerMap" + GetControllerMapPlayerPrefsKeyCommonSuffix(player, controllerIdentifier, categoryId, layoutId, ppKeyVersion);
        }
        
        private static string GetControllerMapPlayerPrefsKeyCommonSuffix(
            Player player, ControllerIdentifier controllerIdentifier, int categoryId, int layoutId, int ppKeyVersion
        ) {

            string result = "";
            result += "|kv=" + ppKeyVersion;
            result += "|controllerMapType=" + GetControllerMapType(controllerIdentifier.controllerType).Name;
            result += "|categoryId=" + categoryId + "|layoutId=" + layoutId;
            result += "|hardwareGuid=" + controllerIdentifier.hardwareTypeGuid;
            // When the controller has no hardware type GUID, the hardware identifier is appended
            // to the key as well.
            if (controllerIdentifier.hardwareTypeGuid == System.Guid.Empty) result += "|hardwareIdentifier=" + controllerIdentifier.hardwareIdentifier;

            return result;
        }

        /// <summary>
        /// Tries key versions from newest down to 0 and returns the first hit; with only version 0
        /// defined this is one lookup. An empty result means no stored map, which LoadControllerMap
        /// turns into null.
        /// </summary>
        private string GetControllerMapXml(Player player, ControllerIdentifier controllerIdentifier, int categoryId, int layoutId) {
            var saveData = SingletonMonoBehaviour<global::SaveGameManager>.Instance.saveKeybindsSettings;

            // Load maps in reverse order to prioritize loading data from later versions first
            for (int kvIndex = controllerMapPPKeyVersion; kvIndex >= 0; kvIndex--) {
                string ppKey = GetControllerMapPlayerPrefsKey(player, controllerIdentifier, categoryId, layoutId, kvIndex);
                if (saveData.controllerMapData.container.TryGetValue(ppKey, out var result)) {
                    return result;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Parses the saved comma list, skipping empty and non-numeric parts, e.g. "2,,x,9" gives
        /// [2, 9]; an empty or missing string gives an empty list.
        /// </summary>
        private List<int> GetControllerMapKnownActionIds(Player player, ControllerIdentifier controllerIdentifier, int categoryId, int layoutId) {
            var list = new List<int>();

            string actionsStr = SingletonMonoBehaviour<global::SaveGameManager>.Instance.saveKeybindsSettings.allActionIdsString;
            if (string.IsNullOrEmpty(actionsStr)) return list;

            var splitStr = actionsStr.Split(',');
            for (int i = 0; i < splitStr.Length; i++) {
                if (string.IsNullOrEmpty(splitStr[i])) continue;
                if (!int.TryParse(splitStr[i], out int elemId)) continue;
                list.Add(elemId);
            }

            return list;
        }

        /// <summary>
        /// Example: saved ids "2,5" and current assignable ids 2, 5 and 9 make 9 a new action, and
        /// each default binding for 9 in the Input Manager's map for this controller, category and
        /// layout is copied into the loaded map.
        /// </summary>
        private void AddDefaultMappingsForNewActions(ControllerIdentifier controllerIdentifier, ControllerMap controllerMap, List<int> knownActionIds) {
            if (controllerMap == null) return;
            if (knownActionIds == null) return;
            // With no saved id list there is nothing to compare against, so no defaults are added.
            if (knownActionIds == null || knownActionIds.Count == 0) return;

            // Returns early when Rewired defines no map for this controller, category and layout.
            var mapInstance = ReInput.mapping.GetControllerMapInstance(controllerIdentifier, controllerMap.categoryId, controllerMap.layoutId);
            if (mapInstance == null) return;

            var newActions = new List<int>();
            foreach (var actionId in allActionIds) {
                if (!knownActionIds.Contains(actionId)) {
                    newActions.Add(actionId);
                }
            }

            if (newActions.Count == 0) return;

            foreach (var actionElementMap in mapInstance.AllMaps) {
                if (!newActions.Contains(actionElementMap.actionId)) continue;
                // Defaults that clash with an assignment already in the loaded map are skipped, so
                // the user's saved bindings win.
                if (controllerMap.DoesElementAssignmentConflict(actionElementMap)) continue;
                // Copies the default binding's element, key, modifiers, axis range, contribution
                // and inversion, but takes the controller type from the loaded map.
                ElementAssignment assignment = new ElementAssignment(
                    controllerMap.controllerType,
                    actionElementMap.elementType,
                    actionElementMap.elementIdentifierId,
                    actionElementMap.axisRange,
                    actionElementMap.keyCode,
                    actionElementMap.modifierKeyFlags,
                    actionElementMap.actionId,
                    actionElementMap.axisContribution,
                    actionElementMap.invert
                );
                controllerMap.CreateElementMap(assignment);
            }
        }

        /// <summary>
        /// Reapplies the player's layout manager after maps were added; unknown player ids are
        /// ignored.
        /// </summary>
        private void RefreshLayoutManager(int playerId) {
            var player = ReInput.players.GetPlayer(playerId);
            if (player == null) return;
            player.controllers.maps.layoutManager.Apply();
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// The returned type's Name becomes part of every key, e.g. "KeyboardMap"; an unknown
        /// controller type logs a warning and returns null.
        /// </summary>
        private static Type GetControllerMapType(ControllerType controllerType) {
            switch (controllerType) {
                case ControllerType.Keyboard:
                    return typeof(KeyboardMap);
                case ControllerType.Mouse:
                    return typeof(MouseMap);
                case ControllerType.Joystick:
                    return typeof(JoystickMap);
                case ControllerType.Custom:
                    return typeof(CustomControllerMap);
                default:
                    Debug.LogWarning(logPrefix + "Unknown ControllerType " + controllerType);
                    return null;
            }
        }
        #endregion
    }
}
