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
        // Disabling here runs OnDisable at once, so the animation, compass and canvas all start
        // off until another screen enables this component.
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
