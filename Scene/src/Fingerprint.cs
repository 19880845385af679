/*
 * Fingerprint manager subclass that shows user messages in the scene's "fingerprint_message" text,
 * which Awake finds and clears before Start runs.
 */
using UnityEngine;
using YbSerialLibrary;
using UnityEngine.UI;

public class Fingerprint : FingeprintManager {
    private Text messageView;

    public override void Start () {
        base.Start ();

        // Set after base.Start, so this replaces any text the view held at that point.
        messageView.text = "Executed after awake";
    }

    private void Awake () {
        messageView = GameObject.Find("fingerprint_message").GetComponent<Text>();
        messageView.text = "";
    }

    public override void SendMessageToUser (string message) {
        Debug.Log("overridden method " + message);
        messageView.text = message;
    }
}
