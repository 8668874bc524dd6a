/*
 * Abstract base for the dialogue actions. On enter it picks the speaker GameObject that
 * positionType selects and loads the CharacterData name, color and beep voice into dialogueInfo.
 * The HideIf predicates hide inspector fields the chosen mode ignores, and ErrorCheck nulls those
 * same FSM fields.
 */
using HutongGames.PlayMaker;
using ProjectStar.Localization;
using UnityEngine;

namespace ProjectStar
{
	public abstract class BaseDialogueAction : FsmStateAction
	{
		/// <summary>
		/// Optional character data. When it is unset, no name or voice is applied, and subclasses
		/// skip height lookups.
		/// </summary>
		public CharacterData speaker;

		[UIHint(UIHint.FsmEnum)]
		public SpeakerPositionType positionType;

		[HideIf("IsNotUsingFsmVariableSpeaker")]
		[UIHint(UIHint.Variable)]
		public FsmGameObject storedVariableSpeaker;

		[HideIf("IsNotUsingCustomSpeaker")]
		public FsmGameObject customPosition;

		[ActionSection("")]
		public DialogueInfo dialogueInfo;

		[ReadonlyAttribute]
		public int[] actionUniqueIDs = new[] { -1 };

		/// <summary>
		/// Resets attachedHeight to 1.0 only when dialogueInfo exists.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			if (dialogueInfo != null)
			{
				dialogueInfo.attachedHeight = 1.0f;
			}
		}

		public override void OnEnter()
		{
			base.OnEnter();
			// The speaker GameObject is set first and the displayed name second; both write into
			// dialogueInfo.
			UpdateTargetSpeaker();
			SetSpeakerCharacterData();
		}

		// Error checks (methods names are called before the custom editors are drawed) 
		public bool HasNoValidSpeaker()
		{
			return speaker == null;
		}

		public bool IsNotUsingFsmVariableSpeaker()
		{
			return positionType != SpeakerPositionType.Variable;
		}

		public bool IsNotUsingCustomSpeaker()
		{
			return positionType != SpeakerPositionType.Custom;
		}

		/// <summary>
		/// Falls back to player 0 whenever the chosen source yields null, for example Player2 with
		/// no second player entity, or an empty Variable. Player1 and the fallback expect a player
		/// 0 entity to exist.
		/// </summary>
		private void UpdateTargetSpeaker()
		{
			GameObject speaker = null;
			switch (positionType)
			{
				case SpeakerPositionType.Player1:
					speaker = Contexts.sharedInstance.game.GetEntityWithPlayerId(0).transform.value.gameObject;
					break;
				case SpeakerPositionType.Player2:
					if (Contexts.sharedInstance.game.GetEntityWithPlayerId(1) != null)
					{
						speaker = Contexts.sharedInstance.game.GetEntityWithPlayerId(1).transform.value.gameObject;
					}
					break;
				case SpeakerPositionType.Spirit:
					if (Contexts.sharedInstance.game.spiritEntity != null)
					{
						speaker = Contexts.sharedInstance.game.spiritEntity.transform.value.gameObject;
					}
					break;
				case SpeakerPositionType.Variable:
					speaker = storedVariableSpeaker.Value;
					break;
				case SpeakerPositionType.Custom:
					speaker = customPosition.Value;
					break;
			}

			if (speaker == null) 
			{
				speaker = Contexts.sharedInstance.game.GetEntityWithPlayerId(0).transform.value.gameObject;
			}

			// dialogueInfo must be non-null here.
			dialogueInfo.SetSpeaker(speaker);
		}

		private void SetSpeakerCharacterData()
		{
			if (speaker)
			{
				// Uses the translation of characterNameTerm, or characterName when no translation
				// is found.
				dialogueInfo.SetSpeakerName(LocalizationTools.TranslateOrDefault(speaker.characterNameTerm, speaker.characterName), speaker.nameColor);
				if (speaker.dialogBeepVoice != null)
				{
					// Without a beep voice, dialogueInfo keeps whatever voice it already has.
					dialogueInfo.SetCustomDialogBeepVoice(speaker.dialogBeepVoice);
				}
			}
		}

		/// <summary>
		/// Clears the speaker fields the current positionType does not read, so stale objects are
		/// not kept on the action.
		/// </summary>
		public override string ErrorCheck()
		{
			if (positionType != SpeakerPositionType.Variable)
			{
				storedVariableSpeaker.Value = null;
			}

			if (positionType != SpeakerPositionType.Custom)
			{
				customPosition.Value = null;
			}

			return "";
		}
	}
}
