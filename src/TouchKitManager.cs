/*
 * Sets up touch input for player 0. On Start, it creates a Rewired custom controller, assigns it
 * to that player, and subscribes to input source updates. It then registers a right touch pad
 * recognizer that covers the right half of the screen, inset by fixed pixel margins at the top and
 * bottom. Update advances that recognizer manually every frame.
 */
using Rewired;
using UnityEngine;

public class TouchKitManager : MonoBehaviour
{
    private CustomController customController;
    private LeftTouchPadRecognizer leftTouchPadRecognizer;
    private RightTouchPadRecognizer rightTouchPadRecognizer;
    public Texture redPoint;
    public Texture greenPoint;

    private void Start()
    {
        customController = ReInput.controllers.CreateCustomController(0);
        ReInput.players.GetPlayer(0).controllers.AddController((Controller)customController, true);
        ReInput.InputSourceUpdateEvent += OnInputSourceUpdateEvent;
        // The design-time resolution is set to the screen size as read at Start.
        TouchKit.instance.designTimeResolution = new Vector2((float)Screen.width, (float)Screen.height);
        TKRect tkRect;
        tkRect = new TKRect();
        int safeOffsetTop = 63;
        int safeOffsetRight = 44;
        // On a 1920x1080 screen the pad starts at x 960 and y 63, is 960 wide, and is 1080 - 63 -
        // 44 = 973 tall.
        tkRect.x = (float)Screen.width * 0.5f;
        tkRect.y = (float)safeOffsetTop;
        tkRect.width = (float)Screen.width * 0.5f;
        tkRect.height = (float)Screen.height - (float)safeOffsetTop - (float)safeOffsetRight;
        this.rightTouchPadRecognizer = new RightTouchPadRecognizer();
        this.rightTouchPadRecognizer.boundaryFrame = new TKRect?(tkRect);
        this.rightTouchPadRecognizer.smoothTime = 0.25f;
        this.rightTouchPadRecognizer.deltaMovementRequiredForConsiderationCm = 0.2f;
        TouchKit.addGestureRecognizer((TKAbstractGestureRecognizer)this.rightTouchPadRecognizer);
    }

    private void Update()
    {
        this.rightTouchPadRecognizer.ManualUpdate();
    }

    private void OnInputSourceUpdateEvent() { }

    private void OnGUI() { }
}
