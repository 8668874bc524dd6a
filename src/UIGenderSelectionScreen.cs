/*
 * Lets player 0 pick a character gender. Both buttons confirm into SelectGender, which stores the
 * gender as player 0's override. It then opens the save/load panel, or the modifier panel when the
 * save/load panel's starting game mode includes the MEW flag.
 */
using ProjectStar;
using Sigtrap.Relays;
using UnityEngine;

public class UIGenderSelectionScreen : UIScreen
{
	public UIButton maleGenderBtn;
	public UIButton femaleGenderBtn;

	public override void InitializeScreen()
	{
		base.InitializeScreen();

		maleGenderBtn.OnSelectionConfirmed.AddListener(SelectGender);
		femaleGenderBtn.OnSelectionConfirmed.AddListener(SelectGender);
	}

	void SelectGender(UIButton btn, int playerIndex)
	{
		// Any button other than the male one maps to FEMALE.
		CharacterGender gender = maleGenderBtn == btn ? CharacterGender.MALE : CharacterGender.FEMALE;
		UpdatePlayerGender(gender);

        SaveLoadPanel saveLoadPanel = guiContext.saveLoadPanel.value;

        // Only show load/save screen if Mew Game option is disabled
        if (!saveLoadPanel.startingGameMode.HasFlag(SaveLoadPanel.StartingGameMode.MEW))
		{
			saveLoadPanel.Show(btn);
		}
		else
		{
			guiContext.uIMewGameModifierPanel.value.Show(btn);
        }
	}

	void UpdatePlayerGender(CharacterGender gender) 
	{
		Contexts.sharedInstance.game.ReplaceOverrideCharacterGender(0, gender);
	}
}
