// The start: hosts the game in the Unity stand-in. It builds the scenes, runs frames and turns
// typed commands (one a line, from standard input) into taps, touches, mouse drags, keys and
// waiting, and prints a status line after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    const float FrameTime = 1f / 30;

    public static void Main(string[] args)
    {
        // The platform is set before any scene is registered or loaded, so scripts see Android
        // from their very first Awake.
        if (args.Contains("--android"))
            Application.platform = RuntimePlatform.Android;
        Scenes.Register();
        // LoadLevel only queues the scene. The first frame builds it and sends Awake at its end,
        // and the second frame sends Start and the first Update, which is why two frames run
        // before the first status line.
        Application.LoadLevel("MainMenuScene");
        Frames(2);
        Console.WriteLine(Status());
        string line;
        // Reads until the input ends or a line is just quit, and PlayerPrefs are written only when
        // the loop ends this way.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.WriteLine(Run(line));
        PlayerPrefs.Save();
    }

    /// <summary>Runs one command and gives the status line, or a line saying why it was refused.</summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The key is the verb plus the argument count, so touch 400 240 becomes touch/2 and a
        // wrong count falls through to default.
        string command = words.Length == 0 ? "" : words[0] + "/" + (words.Length - 1);
        // Words that don't parse become NaN, which the when guards below reject; wait also fails,
        // because NaN >= 0 is false.
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        int frames = 2;
        switch (command)
        {
            case "tap/1":
                GameObject target = GameObject.Find(words[1]);
                if (target == null)
                    return "no active object named " + words[1];
                // A tap is a press, one frame, then a release, followed by the two frames every
                // command runs, so a tap takes three frames.
                Engine.Click(target, "OnMouseDown");
                Frames(1);
                Engine.Click(target, "OnMouseUp");
                break;
            case "touch/2" when !numbers.Any(float.IsNaN):
                Input.finger = new Vector2(numbers[0], numbers[1]);
                break;
            case "lift/0":
                Input.finger = null;
                break;
            case "mouse/2" when !numbers.Any(float.IsNaN):
                Input.mouseHeld = true;
                Input.mousePosition = new Vector3(numbers[0], numbers[1], 0);
                break;
            case "mouseup/0":
                Input.mouseHeld = false;
                break;
            case "key/1" when words[1] == "escape":
                Input.key = KeyCode.Escape;
                break;
            case "wait/1" when numbers[0] >= 0:
                // wait 0.5 runs ceil(0.5 / (1/30)) = 15 frames, while wait 0 runs no frame and
                // only reports.
                frames = (int)Math.Ceiling(numbers[0] / FrameTime);
                break;
            default:
                return "not a command: " + line.Trim();
        }
        Frames(frames);
        return Status();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame(FrameTime);
    }

    /// <summary>The scene, its active root objects, the active texts, the camera and the dino.</summary>
    static string Status()
    {
        var active = Engine.Objects.Where(g => g.activeInHierarchy).ToList();
        // Only root objects are named, so buttons parented under a screen don't appear here.
        string status = "[" + Application.loadedLevelName + "] " + string.Join(" ", active.Where(g => g.transform.parent == null).Select(g => g.name));
        // Lists only nonempty texts, children included, each as its object's name and the quoted
        // text.
        foreach (TextMesh text in active.Select(g => g.GetComponent<TextMesh>()).Where(t => t != null && t.text != ""))
            status += " | " + text.gameObject.name + " '" + text.text + "'";
        GameObject camera = GameObject.Find("MainCamera");
        if (camera != null)
            status += " | camera at " + camera.transform.position;
        // All three dinos carry the Player tag, so this reports the first active one in creation
        // order.
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            Vector3 forward = player.transform.forward;
            // The heading is the yaw in degrees taken from forward, folded into 0 to 360: (0,0,1)
            // gives 0, (1,0,0) gives 90, and (-1,0,0) gives -90 + 360 = 270.
            float heading = (MathF.Atan2(forward.x, forward.z) * 180 / MathF.PI + 360) % 360;
            status += $" | {player.name} at {player.transform.position} heading {heading:0} {player.animation.playing}";
        }
        return status;
    }
}
