/*
 * Sub panel that fronts the shared options panel stored in the GUI context. It lends that panel
 * the controller panel's navigation tracker and links it to the activating button in both
 * directions. Show makes the activate button the options panel's only activation button before
 * showing it. Hide undoes the back link and hides both panels.
 */
using System;
using UnityEngine;

public class UIInventoryOptionsPanel : UIInventorySubPanel
{
    public override UIButton GetContentFirstSelectableUIButton()
    {
        var optionsPanel = Contexts.sharedInstance.gUI.optionsPanel.value;
        if (optionsPanel != null)
        {
            return optionsPanel.GetDefaultButtonSelection();
        }
        return null;
    }

    public override void Show(UIButton activateBtn)
    {
        var optionsPanel = Contexts.sharedInstance.gUI.optionsPanel.value;

        // The options panel then moves its hand icons with the controller panel's tracker.
        optionsPanel.navigationTracker = controllerPanel.navigationTracker;


        var firstSelectable = optionsPanel.GetDefaultButtonSelection();
        if(firstSelectable != null)
        {
            // The link runs forward from the button via nextNavigationLink and back from the first
            // option via selectOnLeft.
            activateBtn.nextNavigationLink = firstSelectable;

            var firstSelectableNav = firstSelectable.navigation;
            firstSelectableNav.selectOnLeft = activateBtn;
            firstSelectable.navigation = firstSelectableNav;
        }

        optionsPanel.activationBtns.Clear();
        optionsPanel.activationBtns.Add(activateBtn);

        optionsPanel.Show(activateBtn);
        base.Show(activateBtn);
        
    }
    public override void Hide(bool playAnim = true, Action hideAnimCompleted = null)
    {
        var guiContext = Contexts.sharedInstance.gUI;

        // Nothing is hidden, this panel included, when the options panel is missing or already
        // hidden.
        if (!guiContext.hasOptionsPanel)
            return;

        var optionsPanel = guiContext.optionsPanel.value;

        if (!optionsPanel.isShowing)
            return;

        guiContext.isSinglePlayerUIInteractionMode = false;
        controllerPanel.navigationTracker.ShowHandIcons();

        

        var firstSelectable = optionsPanel.GetDefaultButtonSelection();
        if(firstSelectable != null)
        {
            var firstSelectableNav = firstSelectable.navigation;
            // Clears the back link that Show set.
            firstSelectableNav.selectOnLeft = null;
            firstSelectable.navigation = firstSelectableNav;
        }

        optionsPanel.Hide(playAnim, hideAnimCompleted);
        base.Hide(playAnim, hideAnimCompleted);
    }
}
