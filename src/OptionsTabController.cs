/*
 * Tab controller that exposes the options and key-binding tabs plus their decoration objects;
 * after base setup it hides the tabs object.
 */
using UnityEngine;

public class OptionsTabController : UITabController {
    [Header(" [ Specific Tabs ] ")]
    public UITabBtn optionsTab;

    public UITabBtn keyBindingTab;
    public GameObject divider;
    public GameObject leftKeyPrompt;
    public GameObject rightKeyPrompt;
    public GameObject tabs;

    protected override void Awake() {
        base.Awake();

        tabs.SetActive(false);
    }
}
