using UnityEngine;

public class TitleBackgroundReference : MonoBehaviour
{
    [SerializeField]
    private Animation backgroundAnim;

    [SerializeField]
    private UICompassAnim compassAnim;

    [SerializeField]
    private Canvas canvas;

    private void Awake()
    {
        // Registers itself with the GUI context so other screens can toggle this background
        // through the enabled flag.
        Contexts.sharedInstance.gUI.ReplaceSplashTitleBackground(this);
        // OnDisable does not run for a component that was never enabled, so the animation,
        // compass and canvas are switched off here and start off until another screen enables this component.
        backgroundAnim.enabled = false;
        compassAnim.enabled = false;
        canvas.enabled = false;
        enabled = false;
    }

    private void OnEnable()
    {
        backgroundAnim.enabled = true;
        compassAnim.enabled = true;
        canvas.enabled = true;
    }

    private void OnDisable()
    {
        backgroundAnim.enabled = false;
        compassAnim.enabled = false;
        canvas.enabled = false;
    }
}
