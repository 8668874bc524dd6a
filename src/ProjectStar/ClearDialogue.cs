/*
 * Completes the presentation of each displayed GUI entity that has both a panel view and a world
 * dialogue panel. A panel that is still animating completes once its pre-show event fires. The
 * action finishes in OnEnter without waiting for either case.
 */
using HutongGames.PlayMaker;
using ProjectStar.Localization;
using UnityEngine;

namespace ProjectStar
{
	[ActionCategory("Custom - Dialogue")]
	[Note("This only clears NON-FOCUS dialogue")]
	public class ClearDialogue : FsmStateAction
	{
		public override void OnEnter()
		{
			foreach (GUIEntity gui in Contexts.sharedInstance.gUI.GetEntitiesWithUIPanelDisplayStatus(true))
			{
				if (gui.hasUIPanelBaseView && gui.hasWorldDialoguePanel)
				{
					UIPanelBase panel = gui.uIPanelBaseView.value;
					if (panel.isAnimating == false)
					{
						panel.CompletePresentation(true);
					}
					else
					{
						panel.OnPreShowCompletedEvt.AddOnce(() => panel.CompletePresentation(true));
					}
				}
			}
			Finish();
		}
	}
}
