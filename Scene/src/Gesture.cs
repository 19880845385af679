/*
 * Gesture listener that, for each tap or flick callback, logs the event and shows a short label in
 * the scene's "message" text. Awake must run first, because every override writes to that view.
 */
using UnityEngine;
using YbSerialLibrary;

public class Gesture : GestureListener {
    private UnityEngine.UI.Text messageView;

    private void Awake() {
        // The scene needs an object named "message" with a Text component; otherwise GetComponent
        // is called on null and Awake throws.
        messageView = GameObject.Find("message").GetComponent<UnityEngine.UI.Text>();
        messageView.text = "";
    }

    public override void OnDoubleTap () {
        Debug.Log("overridden method double tap");
        messageView.text = "Double tap";
    }
    public override void OnSingleTap () {
        Debug.Log("overridden method single tap");
        messageView.text = "Single tap";
    }
    public override void OnFlickDownToUp () {
        Debug.Log("overridden method down up");
        messageView.text = "Down up";
    }
    public override void OnFlickLeftToRight () {
        Debug.Log("overridden method left right");
        messageView.text = "Left right";
    }
    public override void OnFlickRightToLeft () {
        Debug.Log("overridden method right left");
        messageView.text = "right left";
    }
    public override void OnFlickUpToDown () {
        Debug.Log("overridden method up down");
        messageView.text = "up down";
    }
}
