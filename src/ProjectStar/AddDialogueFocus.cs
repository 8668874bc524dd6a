/*
 * Shows a focused world dialogue for the resolved speaker and, once it closes, can fire one of two
 * choice events. On enter it reads the shared cutsceneOwner. If another GameObject holds it,
 * OnUpdate polls each frame until the owner is null or this FSM's GameObject, and then
 * StartDialogue runs. StartDialogue claims the cutscene unless dontRaiseCutsceneFlag is set,
 * pushes the UI input state and gives the GUI a close callback. That callback pops the input state
 * and calls OnComplete. The localization methods pair each contentTable line with the
 * actionUniqueIDs entry at the same index.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using PrimeTween;
using ProjectStar.Localization;
using UnityEngine;

namespace ProjectStar
{
	[ActionCategory("Custom - Dialogue")]
	[Note("Note: Attached height value is only used when dialogue attach option is Custom Height")]
	public class AddDialogueFocus : BaseDialogueAction, ILocalizableAction
	{
		public enum FocusDialogueAttachOptions
		{
			AboveCharacter,
			BelowCharacter,
			/// <summary>
			/// CustomHeight has no case in StartDialogue's switch, so dialogueInfo.attachedHeight
			/// keeps its current value, which Reset sets to 1.0.
			/// </summary>
			CustomHeight
		}

		[HideIf("HasNoValidSpeaker")]
		public FocusDialogueAttachOptions attachOptions = FocusDialogueAttachOptions.AboveCharacter;

		/// <summary>
		/// Fired from OnComplete when the GUI's recorded choice is Choice_0, and only if
		/// dialogueInfo has at least two choices.
		/// </summary>
		[HideIf("HasNoDialogueChoices")]
		public FsmEvent choice0Event;

		[HideIf("HasNoDialogueChoices")]
		public FsmEvent choice1Event;

		/// <summary>
		/// When true, the action still waits for a free cutscene owner but neither sets
		/// isInCutscene nor takes ownership.
		/// </summary>
		public bool dontRaiseCutsceneFlag;

		/// <summary>
		/// Returns true for a null dialogueInfo, a null choices array, or fewer than two choices,
		/// so a single choice counts as none. The inspector HideIf uses it, and so does OnComplete.
		/// </summary>
		public bool HasNoDialogueChoices()
		{
			if (dialogueInfo == null)
			{
				return true;
			}

			if (dialogueInfo.dialogueChoices == null)
			{
				return true;
			}

			if (dialogueInfo.dialogueChoices.Length < 2)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// True while another GameObject owns the cutscene; it is cleared as soon as StartDialogue
		/// has run.
		/// </summary>
		private bool waiting = false;

		public override void OnEnter()
		{
			// Turns on per-frame updates so OnUpdate can poll the owner; OnExit turns them off
			// again.
			PlayMakerUtils.UpdateFsmUpdateStatus(Fsm, true);

			// The base call resolves the speaker GameObject and name into dialogueInfo before
			// StartDialogue can show it.
			base.OnEnter();
			GameObject owner = Contexts.sharedInstance.game.cutsceneOwner.value;
			if (owner == null || owner == Fsm.GameObject)
			{
				waiting = false;
				StartDialogue();
			}
			else
			{
				waiting = true;
			}
		}

		public override void OnUpdate()
		{
			base.OnUpdate();
			if (!waiting)
			{
				return;
			}
			if (Contexts.sharedInstance.game.cutsceneOwner.value == null || Contexts.sharedInstance.game.cutsceneOwner.value == Fsm.GameObject)
			{
				StartDialogue();
				waiting = false;
			}
		}

		public override void OnExit()
		{
			PlayMakerUtils.UpdateFsmUpdateStatus(Fsm, false);
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);
		}

		private void StartDialogue()
		{
			if (!dontRaiseCutsceneFlag)
			{
				Contexts.sharedInstance.game.isInCutscene = true;
				Contexts.sharedInstance.game.cutsceneOwner.value = Fsm.GameObject;
			}

			// An empty first content step finishes at once, before any input state is pushed, so
			// no Pop is needed on this path.
			if (dialogueInfo.GetContentStep(0).Length == 0)
			{
				// We need at least 1 content to show
				OnComplete();
				return;
			}

			// Above and Below copy the height from the CharacterData; without a speaker, the
			// existing attachedHeight is used.
			if (speaker != null)
			{
				switch (attachOptions)
				{
				case FocusDialogueAttachOptions.AboveCharacter:
					dialogueInfo.attachedHeight = speaker.aboveDialoguePanelAttachedHeight;
					break;
				case FocusDialogueAttachOptions.BelowCharacter:
					dialogueInfo.attachedHeight = speaker.belowDialoguePanelAttachedHeight;
					break;
				}
			}

			// Pushed here and popped only in the GUI close callback, so the UI input state lasts
			// exactly as long as the focus dialogue.
			Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
			UIContextExtensions.ClearSpeakerSpeechPanel(dialogueInfo.speakerGO);
			Contexts.sharedInstance.gUI.ShowWorldDialogueFocus(dialogueInfo, () =>
			{
				Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop);
				OnComplete();
			});
		}

		private void OnComplete()
		{
			// Finish runs before the choice event is sent. A recorded choice other than Choice_0
			// or Choice_1 sends no event.
			Finish();
			PlayMakerUtils.UpdateFsmThisFrame(Fsm);
			if (HasNoDialogueChoices() == false)
			{
				DialogueChoiceType choice = Contexts.sharedInstance.gUI.dialogueChoice.value;
				switch (choice)
				{
				case DialogueChoiceType.Choice_0:
					Fsm.Event(choice0Event);
					break;
				case DialogueChoiceType.Choice_1:
					Fsm.Event(choice1Event);
					break;
				}
			}
		}

		public override string ErrorCheck()
		{
			// Keeps actionUniqueIDs sized to contentTable whenever the editor validates the
			// action.
			GenerateUniqueID();
			return "";
		}

		/// <summary>
		/// Only lines with an empty translateID get a term of the form prefix_DialogFocus_id, plus
		/// _characterName when a speaker is set. For example, prefix "Q1", id 42 and name "Hero"
		/// give "Q1_DialogFocus_42_Hero".
		/// </summary>
		public void GenerateLocalizedTerm(string prefix, IDictionary<string, string> collection)
		{
			GenerateUniqueID();
			for (int i = 0; i < dialogueInfo.contentTable.Length; i++)
			{
				int actionID = actionUniqueIDs[i];
				Line line = dialogueInfo.contentTable[i];
				if (string.IsNullOrEmpty(line.translateID))
				{
					string term = $"{prefix}_DialogFocus_{actionID}";
					if (speaker != null)
					{
						term += $"_{speaker.characterName}";
					}

					line.translateID = term;
				}
			}
		}

		/// <summary>
		/// If the lengths differ, the array is replaced and every slot starts at -1, so any earlier
		/// IDs are lost. Every -1 slot then gets a random value from 0 up to but not including
		/// int.MaxValue. For example, one ID with three lines yields three fresh IDs.
		/// </summary>
		public void GenerateUniqueID()
		{
			if (actionUniqueIDs.Length != dialogueInfo.contentTable.Length)
			{
				actionUniqueIDs = new int[dialogueInfo.contentTable.Length];
				for (int i = 0; i < actionUniqueIDs.Length; i++)
				{
					if (actionUniqueIDs[i] == 0)
					{
						actionUniqueIDs[i] = -1;
					}
				}
			}

			for (int i = 0; i < actionUniqueIDs.Length; i++)
			{
				if (actionUniqueIDs[i] == -1)
				{
					actionUniqueIDs[i] = Random.Range(0, int.MaxValue);
				}
			}
		}

		/// <summary>
		/// Writes each line's content under its translateID, so run GenerateLocalizedTerm first.
		/// Lines that share an ID leave the last one's content.
		/// </summary>
		public void GetActionContent(IDictionary<string, string> collection)
		{
			for (int i = 0; i < dialogueInfo.contentTable.Length; i++)
			{
				Line line = dialogueInfo.contentTable[i];
				collection[line.translateID] = dialogueInfo.contentTable[i].content;
			}
		}

		/// <summary>
		/// Lines with no translateID, or whose ID is not in the collection, keep their current
		/// content.
		/// </summary>
		public void SetActionContent(IDictionary<string, string> collection)
		{
			for (int i = 0; i < dialogueInfo.contentTable.Length; i++)
			{
				Line line = dialogueInfo.contentTable[i];
				if (!string.IsNullOrEmpty(line.translateID) && collection.TryGetValue(line.translateID, out string target))
				{
					line.content = target;
				}
			}
		}

		/// <summary>
		/// Clears every translateID. With regerateIds set, it also marks every ID as -1 so the next
		/// GenerateUniqueID assigns new ones.
		/// </summary>
		public void RemoveGeneratedTerm(bool regerateIds)
		{
			for (int i = 0; i < dialogueInfo.contentTable.Length; i++)
			{
				dialogueInfo.contentTable[i].translateID = string.Empty;
			}
			for (int i = 0; i < actionUniqueIDs.Length && regerateIds; i++)
			{
				actionUniqueIDs[i] = -1;
			}
		}
	}
}
