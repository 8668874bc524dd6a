/*
 * A MonoBehaviour that holds development hooks. On Awake it initialises the TimeLogger singleton,
 * and on Start it resets the development section of the GameConfig asset unless
 * build.useGameConfigCheats is set. Update calls CheckCheats each frame. The other private methods
 * are debug actions that work through Contexts.sharedInstance and the GUI singletons: logging
 * visible renderers, awarding equipment, damaging or killing players, joining a second player, and
 * showing the game-over panel or a test focus dialogue.
 */
using UnityEngine;
using Gardaro;
using DG.Tweening;
using System.Collections.Generic;
using Entitas;
using UnityEngine.U2D.Animation;
using Entitas.Unity;
using System;
using Rewired;
using ProjectStar.Data;
using Cinemachine;
using ProjectStar.Haptics;

namespace ProjectStar {
  public class DevMain : MonoBehaviour {
    private bool showTerminal = false;

    private PlayerUICanvasBehaviour playerCanvas;

    private void Awake() {
      SingletonMonoBehaviour<TimeLogger>.Instance.Init();
    }



    float deltaTime;
    float oneSec;
    float frameCount;

    private void Start() {
      // With cheats off, each development override is forced back to its default, so toggles left
      // on in the config asset have no effect at runtime; startAtDefaultGameStartPortal is the
      // only one of these set to true.
      if (!AddressableSingletonScriptableObject<GameConfig>.Instance.build.useGameConfigCheats) {
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.hidePlayerHUD = false;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.hideEnemyHealth = false;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.hideWorldUI = false;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.hideTutorialPanel = false;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.hideDamageText = false;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.disableGlyphs = false;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.unlockAllExploredMapIcons = false;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.disableLODCulling = false;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.skipAllCutSceneFocusDialogue = false;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.disableEnemyLevelScaling = false;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.overrideAllEnemyLevels = false;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.startingGold = 0;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.startingCrystals = 0;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.startInP2Mode = false;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.enableMultiRoll = false;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.startAtDefaultGameStartPortal = true;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.useLongPressSpellCast = false;
        AddressableSingletonScriptableObject<GameConfig>.Instance.development.useDebugSaveSlotIndex = false;
      }
    }

    private void Update() {
      CheckCheats();

    }

    private void CheckCheats() {
    }

    /// <summary>
    /// Logs the count of visible, enabled sprite renderers and of visible mesh renderers, then one
    /// line per object name with its sprite count; objects with the same name are summed, so two
    /// visible sprites on objects named "Tree" log "Tree  2".
    /// </summary>
    void GetScreenRenderers() {
      var dict = new Dictionary<string, int>();
      SpriteRenderer[] all = FindObjectsOfType<SpriteRenderer>();
      MeshRenderer[] mesh = FindObjectsOfType<MeshRenderer>();
      Animation[] anims = FindObjectsOfType<Animation>();
      int meshNum = 0, gfxNum = 0;

      foreach (var r in all) {
        if (r.gameObject.GetComponent<Renderer>().isVisible && r.enabled) {
          gfxNum++;
          if (dict.ContainsKey(r.gameObject.name)) {
            dict[r.gameObject.name] = dict[r.gameObject.name] + 1;
          }
          else {
            dict.Add(r.gameObject.name, 1);
          }
        }
      }

      foreach (var m in mesh) {
        if (m.gameObject.GetComponent<Renderer>().isVisible) meshNum++;
      }

      Debug.Log("sprite renderers " + gfxNum.ToString() + "  mesh Renderers: " + meshNum.ToString());

      string s = "";

      foreach (var kvp in dict) {
        s += kvp.Key + "  " + kvp.Value;
        s += "\n";
      }

      Debug.Log(s);
    }

    void AwardPlayerEquipment(EquipmentItemData equipmentItem) {
      // While the award panel is showing, the call does nothing and no item is added, so only one
      // award is shown at a time.
      if (Contexts.sharedInstance.gUI.equipmentAwardPanelEntity.uIPanelDisplayStatus.isShowing) {
        return;
      }

      // Adds one of the item and reports the amounts before and after, which the panel then
      // displays.
      Contexts.sharedInstance.game.CreateAddEquipmentCommand(equipmentItem, 1, out var prevAmount, out var newAmount);
      Contexts.sharedInstance.gUI.ShowEquipmentAwardedUIPanel(equipmentItem, prevAmount, newAmount);
    }
    void DamagePlayerShip() {
      var e = Contexts.sharedInstance.game.playerShipEntity;
      if (e is not null) {
        e.combatAgent.value.TakeDamage(10);
      }
    }

    void KillPlayer(int playerID) {
      var e = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerID);
      // If no entity has this player ID, nothing happens; otherwise the code applies a
      // 999999-point hit, marks the entity killed and plays the die animation from time 0 on layer
      // 0.
      if (e is not null) {
        e.combatAgent.value.TakeDamage(999999);
        e.isKilled = true;
        e.animator.value.Play(AnimatorHash.DieState, 0, 0);
      }

    }

    void StartP2Prompt() {
      SingletonMonoBehaviour<GUIBase>.Instance.ShowMessagePrompt("P2 Press any button");
      // The callback gets the assignment result, and the prompt is closed whether or not a
      // controller was assigned.
      SingletonMonoBehaviour<ControllerManager>.Instance.StartPlayer2Assignment((success) => {
        if (success) {
          var player1Entity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
          // Player 2 spawns at player 1's position as a child of this object, with ID 1 and a
          // refreshed skin material; its direct children start inactive, and it joins the
          // Cinemachine target group with weight 1 and radius 0.
          var gO = GameObject.Instantiate(AddressableSingletonScriptableObject<GameConfig>.Instance.player.Player2Prefab, player1Entity.transform.value.position, Quaternion.identity, transform);
          gO.GetComponent<PlayerBehaviour>().playerID = 1;
          gO.GetComponentInChildren<CharacterSkin>().UpdateMaterial();
          for (int i = 0; i < gO.transform.childCount; i++) {
            gO.transform.GetChild(i).gameObject.SetActive(false);
          }

          GetComponentInChildren<CinemachineTargetGroup>().AddMember(gO.transform, 1.0f, 0.0f);
        }
        SingletonMonoBehaviour<GUIBase>.Instance.CloseMessagePrompt();
      });
    }

    char[] delimiters = new char[] { ' ' };

    void CommandHandler(string command) {
      // Splits on spaces and drops empty pieces, so "give  gold 5" yields three parts.
      Debug.Log(command.Split(delimiters, StringSplitOptions.RemoveEmptyEntries));
    }

    void ShowGameOverPanel() {
      Contexts.sharedInstance.gUI.gameOverPanel.value.Show(() => {
        Debug.Log("Game Overcallback done!");
      });
    }

    void ShowFocusDialogue() {
      // Builds a one-line dialogue spoken by player 0's game object, with an empty parameter array
      // and fixed text.
      var dialogueInfo = new DialogueInfo();
      dialogueInfo.SetSpeaker(Contexts.sharedInstance.game.GetEntityWithPlayerId(0).transform.value.gameObject);
      var newLine = new Line();
      newLine.parameters = new HutongGames.PlayMaker.FsmString[] { };
      newLine.content = "This is a test screen space message";
      dialogueInfo.contentTable = new Line[] {
        newLine
      };

      Contexts.sharedInstance.gUI.ShowWorldDialogueFocus(dialogueInfo);
    }
  }
}
