using System.Collections.Generic;
using System.Linq;
using android_serialport_api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using YbSerialLibrary;

/// <summary>
/// One scene for the whole process, as the serial events are static; the tests of one class run one
/// at a time.
/// </summary>
public class SceneTests
{
    /// <summary>
    /// The board is shared by every test, so its sent list keeps growing; assertions read only its
    /// last entry or the entries past a saved count.
    /// </summary>
    static readonly SerialSingleton board = SerialSingleton.getInstance();
    static readonly Transform camera;

    static SceneTests()
    {
        Program.Build();
        camera = GameObject.Find("Main Camera").transform;
    }

    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static string Material(string name) => GameObject.Find(name).GetComponent<Renderer>().material.name;
    static Vector3 Euler(string name) => GameObject.Find(name).transform.rotation.eulerAngles;

    /// <summary>Turns the camera that many degrees right of straight ahead and runs a frame.</summary>
    static void Aim(float degrees)
    {
        // The frame run after turning lets the gaze raycast pick the new target. Targets sit at 0
        // degrees (Target), 30 (Enroll) and 60 (Exit).
        camera.rotation = Quaternion.Euler(new Vector3(0, degrees, 0));
        Program.Run("wait 0.1");
    }

    [Fact]
    public void Routing_GivesEachListenerItsPayloadAlone()
    {
        var got = new List<string>();
        SerialManager.AndroidUnityCallback.FingerprintHandler fingerprint = m => got.Add("fingerprint " + m);
        SerialManager.AndroidUnityCallback.GestureHandler gesture = m => got.Add("gesture " + m);
        SerialManager.AndroidUnityCallback.OnFingerprintMessageReceived += fingerprint;
        SerialManager.AndroidUnityCallback.OnGestureRecognized += gesture;
        // The leading digit picks the listener: 1 for gestures, 0 for fingerprints, and 2 for
        // neither. The listener gets the rest of the string. The long message comes first so that
        // any text left over from it would show up in the shorter payloads.
        board.receive("1A LONGER MESSAGE FIRST");
        board.receive("0abc");
        board.receive("2abc");
        // The events are static, so these handlers are removed before the assertion. Otherwise
        // later tests would keep adding to the list.
        SerialManager.AndroidUnityCallback.OnFingerprintMessageReceived -= fingerprint;
        SerialManager.AndroidUnityCallback.OnGestureRecognized -= gesture;
        Assert.Equal(new[] { "gesture A LONGER MESSAGE FIRST", "fingerprint abc" }, got);
    }

    class Heard : GestureListener { public int gestures; public override void OnDoubleTap() => gestures++; }
    class Replied : FingeprintManager { public int replies; public override void SendMessageToUser(string message) => replies++; }

    [Fact]
    public void Destroyed_ListenersHearTheBoardNoMore()
    {
        GameObject unloaded = new GameObject("unloaded");
        Heard heard = unloaded.AddComponent<Heard>();
        Replied replied = unloaded.AddComponent<Replied>();
        // Running one frame first lets the new components hook up to the board before they are
        // destroyed.
        Program.Run("wait 0.1");
        UnityEngine.Object.Destroy(unloaded);
        Program.Run("1DOUBLE TAP");
        Program.Run("0Enrollment Complete");
        Assert.Equal((0, 0), (heard.gestures, replied.replies));
    }

    [Fact]
    public void Commands_AreSentToTheBoard()
    {
        Program.Run("3d");
        Assert.Equal("220", board.sent.Last());
        Program.Run("2d");
        Assert.Equal("210", board.sent.Last());
        Program.Run("scan");
        Assert.Equal("010", board.sent.Last());
    }

    [Fact]
    public void Gestures_ShowTheirText()
    {
        Aim(180);
        var texts = new Dictionary<string, string> {
            ["SINGLE TAP"] = "Single tap", ["DOUBLE TAP"] = "Double tap", ["FLICK LEFT TO RIGHT"] = "Left right",
            ["FLICK RIGHT TO LEFT"] = "right left", ["FLICK UP TO DOWN"] = "up down", ["FLICK DOWN TO UP"] = "Down up" };
        foreach (var (gesture, text) in texts)
        {
            Program.Run("1" + gesture);
            Assert.Equal(text, Text("message"));
        }
        // An unknown gesture leaves the last text on screen.
        Program.Run("1WAVE");
        Assert.Equal("Down up", Text("message"));
    }

    [Fact]
    public void Gaze_SelectsTheAimedTargetAndReleasesTheLast()
    {
        Aim(0);
        Assert.Equal("selected", Material("Target"));
        Program.Run("gyro -30 0 0");
        Assert.Equal("selected", Material("Enroll"));
        Assert.Equal("normal", Material("Target"));
    }

    [Fact]
    public void Tap_KnocksTargetBackThenStandsItUp()
    {
        Aim(0);
        Program.Run("1SINGLE TAP");
        // The target is knocked 75 degrees back about X, and 360 - 75 gives 285.
        Assert.Equal(285, Euler("Target").x, 0.01);
        Program.Run("wait 1.5");
        Assert.Equal(0, Euler("Target").x, 0.01);
    }

    [Fact]
    public void Tap_OnExitQuitsAndClosesThePort()
    {
        Aim(60);
        Program.Run("1SINGLE TAP");
        Assert.False(Application.isPlaying);
        Assert.False(board.open);
    }

    [Fact]
    public void Gyro_TurnsTheCameraAndEasesItsBaseline()
    {
        Aim(0);
        // A gyro X of -30 turns the camera 30 degrees right, so the sign is flipped.
        Program.Run("gyro -30 0 0");
        Assert.Equal(30, camera.rotation.eulerAngles.y, 0.01);
        Program.Run("gyro 0 10 0");
        Assert.Equal(9.95, camera.rotation.eulerAngles.x, 0.01);
        // In each 0.1 s the angle eases toward 0 by 0.05 degrees when small and by 0.2 when large.
        // For example, 30 gives 29.95, 80 gives 79.8 and 330 (that is, -30) gives 330.05.
        foreach (var (pitch, eased) in new[] { (30f, 29.95), (80f, 79.8), (330f, 330.05) })
        {
            camera.rotation = Quaternion.Euler(new Vector3(pitch, 0, 0));
            Program.Run("wait 0.1");
            Assert.Equal(eased, camera.rotation.eulerAngles.x, 0.01);
        }
        foreach (var (roll, eased) in new[] { (20f, 19.95), (40f, 39.8), (340f, 340.05), (320f, 320.2) })
        {
            camera.rotation = Quaternion.Euler(new Vector3(0, 0, roll));
            Program.Run("wait 0.1");
            Assert.Equal(eased, camera.rotation.eulerAngles.z, 0.01);
        }
    }

    [Fact]
    public void Enroll_ShowsEachReplyAndRetriesInvalidPositions()
    {
        Aim(30);
        Program.Run("1SINGLE TAP");
        Assert.Equal("030", board.sent.Last());
        const string again = "Cannot acquire finger. Enroll again, positioning your finger at the center of the scanner";
        var texts = new Dictionary<string, string> {
            ["Put your finger!"] = "Put your finger on the scanner", ["Capture Finger: FAILED"] = again,
            ["Enroll1 OK"] = "Take off your finger", ["Enroll1 FAILED"] = again,
            ["This finger already exists"] = "This finger is already registered", ["Enrollment Complete"] = "Enrollment complete" };
        foreach (var (reply, text) in texts)
        {
            Program.Run("0" + reply);
            Assert.Equal(text, Text("fingerprint_message"));
        }
        // Each invalid position is retried with the next position, 1 to 9. After the ninth there
        // is no resend, and the text is shown.
        for (int position = 1; position <= 9; position++)
        {
            Program.Run("0Enroll Start FAILED: Invalid Position!");
            Assert.Equal("03" + position, board.sent.Last());
        }
        int count = board.sent.Count;
        Program.Run("0Enroll Start FAILED: Invalid Position!");
        Assert.Equal(count, board.sent.Count);
        Assert.Equal("Invalid position", Text("fingerprint_message"));
    }

    [Fact]
    public void Identify_ShowsEachReplyAndRetriesAFailedCapture()
    {
        Aim(-30);
        Program.Run("1SINGLE TAP");
        Assert.Equal("040", board.sent.Last());
        Program.Run("0Identification Finger: OK");
        Assert.Equal("Identification OK", Text("fingerprint_message"));
        Program.Run("0Identification Finger: FAILED");
        Assert.Equal("Not authorized", Text("fingerprint_message"));
        int count = board.sent.Count;
        Program.Run("0Capture Finger: FAILED");
        Assert.Equal("Try again, put your finger on the scanner", Text("fingerprint_message"));
        // A failed capture is not resent at once. The resend comes after a one-second wait, as the
        // first entry past the saved count.
        Assert.Equal(count, board.sent.Count);
        Program.Run("wait 1");
        Assert.Equal("040", board.sent[count]);
    }
}
