// Plays the engine's part: builds the scene in code from the project's classes, then runs a frame of
// 0.1 s after each line typed on standard input and prints the screen. See README.md.
using System;
using System.Globalization;
using System.Linq;
using android_serialport_api;
using HoloIndGazePointer;
using UnityEngine;
using UnityEngine.UI;
using YbSerialLibrary;

public static class Program
{
    const float frame = 0.1f;
    const string forms = "type one of: 1GESTURE, 0REPLY, gyro X Y Z, wait SECONDS, 3d, 2d, scan";
    static readonly string[] texts = { "message", "fingerprint_message" }, targets = { "Target", "Enroll", "Identify", "Exit" };

    public static void Main()
    {
        Build();
        Console.WriteLine(Screen());
        string line;
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
            Console.WriteLine(Run(line));
        if (Application.isPlaying)
            Application.Quit();
    }

    /// <summary>The scene, in the order that each Awake needs, and its first frame.</summary>
    public static void Build()
    {
        new GameObject("SerialManager").AddComponent<SerialManager>();
        foreach (string name in texts)
            new GameObject(name).AddComponent<Text>();
        GameObject views = new GameObject("views");
        views.AddComponent<Gesture>();
        views.AddComponent<Fingerprint>();
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.pixelWidth = 1280;
        camera.pixelHeight = 720;
        camera.fieldOfView = 60;
        // The gyroscope turns the camera before the pointer aims in the same frame.
        camera.gameObject.AddComponent<GyroCamera>();
        camera.gameObject.AddComponent<Camera_Pointer>();
        AddTarget<GotShot>("Target", 0);
        AddTarget<Enroll>("Enroll", 30);
        AddTarget<Identify>("Identify", -30);
        AddTarget<Exit>("Exit", 60);
        Engine.Frame(frame);
    }

    /// <summary>A target 10 away, the given degrees right of straight ahead.</summary>
    static void AddTarget<T>(string name, float degrees) where T : MonoBehaviour, new()
    {
        GameObject target = new GameObject(name);
        target.transform.position = Quaternion.Euler(new Vector3(0, degrees, 0)) * new Vector3(0, 0, 10);
        target.AddComponent<SphereCollider>().radius = 1;
        Material normal = new Material("normal");
        target.AddComponent<Renderer>().material = normal;
        dynamic script = target.AddComponent<T>();
        script.normal = normal;
        script.selected = new Material("selected");
    }

    /// <summary>Acts on one typed line, runs its frames and returns the screen, or the forms.</summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault();
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        bool valid = numbers.All(float.IsFinite);
        int frames = 1;
        if (line.StartsWith('0') || line.StartsWith('1'))
            SerialSingleton.getInstance().receive(line);
        else if (command == "gyro" && numbers.Length == 3 && valid)
            Input.gyro.deviceRate = new Vector3(numbers[0], numbers[1], numbers[2]);
        else if (command == "wait" && numbers.Length == 1 && valid)
            frames = (int)MathF.Round(numbers[0] / frame);
        else if (line == "3d")
            Switcher2d3d.SwitchTo3DMode();
        else if (line == "2d")
            Switcher2d3d.SwitchTo2DMode();
        else if (line == "scan")
            UnityEngine.Object.FindObjectOfType<Fingerprint>().OpenFingerprintScanner();
        else
            return forms;
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(frame);
            Input.gyro.deviceRate = default;
        }
        return Screen();
    }

    public static string Screen() => string.Join(" | ",
        texts.Select(name => $"{name}: \"{GameObject.Find(name).GetComponent<Text>().text}\"").Concat(
        targets.Select(name => GameObject.Find(name)).Select(t => $"{t.name}: {t.GetComponent<Renderer>().material.name} {t.transform.rotation.eulerAngles}")));
}
