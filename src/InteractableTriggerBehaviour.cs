/*
 * An Inspect interactable that starts hidden. On interaction it grants keyToGive, when set, to the
 * current save file and hides itself again.
 */
using UnityEngine;

public class InteractableTriggerBehaviour : InteractableBehaviour
{
	public KeyData keyToGive;

	protected override void Awake()
	{
		base.Awake();
		gameObject.SetActive(false);
	}

    protected override WorldUIButton.ButtonIcon GetTriggerableInteractableType()
    {
		return WorldUIButton.ButtonIcon.Inspect;
    }

    public override void OnInteract(GameEntity e)
	{
		base.OnInteract(e);

		if(keyToGive!=null)
			SaveGameKeyData.currSaveFileInstance.AddKey(keyToGive);

		gameObject.SetActive(false);
	}
}
