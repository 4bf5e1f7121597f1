// The host example: does the engine's part and no more. It creates the first scene's objects
// ("DyUIRoot", "Camera" and the start object Boot), runs frames, and passes typed input from
// standard input, one command a line:
//   tap PATH          taps the object at PATH (e.g. DyUIRoot/LoginPage/mLoginButton; the rest of
//                     the line, spaces included; NAME[K] is the K-th, from 0, of the children so named)
//   hold PATH SECONDS presses the object, keeps the finger there that long, then lifts it
//   drag PATH DX DY   presses the object, moves the finger by DX, DY in five steps over 0.75 s (a finger's pace), lifts it
//                     (either ending in "show": lists what is shown before the finger lifts)
//   type PATH TEXT    sets an InputField's text and ends its editing
//   key NAME          presses a key for one frame (e.g. key Escape)
//   wait SECONDS      runs frames for that long
//   show              lists the active objects and their texts (NAME[K] where siblings share a name)
//   quit              stops (so does the end of the input, and the program's Application.Quit)
// The game server's port comes from the first argument or GAME_SERVER_PORT and replaces the
// port of the settings file; the address stays the settings' 127.0.0.1.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    public static int Main(string[] args)
    {
        string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
        Start(string.IsNullOrEmpty(portText) ? 0 : int.Parse(portText));

        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        while (true)
        {
            EngineLoop.RunUntil(() => lines.Count > 0 || lines.IsCompleted || Application.QuitRequested, 1f);
            if (Application.QuitRequested) return 0;
            if (!lines.TryTake(out var command))
            {
                if (lines.IsCompleted) return 0;
                continue;
            }
            if (!Execute(command.Trim())) return 0;
        }
    }

    /// <summary>Creates the first scene: the UI root, the camera and Boot; a port other than 0 replaces the settings' port.</summary>
    public static Boot Start(int port)
    {
        new GameObject("DyUIRoot").AddComponent<Canvas>();
        new GameObject("Camera").AddComponent<Camera>();
        Boot boot = new GameObject("Boot").AddComponent<Boot>();
        JosnConfigData config = MonoSingleton<GameManager>.GetInstance().GetJsonConfig();
        if (port != 0 && config != null && config.ip_data != null)
            foreach (IPData ip in config.ip_data) ip.port = port;
        return boot;
    }

    /// <summary>Runs one input command; false to stop.</summary>
    public static bool Execute(string command)
    {
        if (command.Length == 0 || command.StartsWith("#")) return true;
        string[] parts = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        switch (parts[0])
        {
            case "quit":
                return false;
            case "wait":
                EngineLoop.Run(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true));
                EngineLoop.Tick();
                break;
            case "tap":
            {
                string path = command.Substring(4).Trim();
                GameObject go = Find(path);
                Console.WriteLine(go == null ? "no object " + path : "tap " + path + ": " + EventSystem.Tap(go));
                EngineLoop.Tick();
                break;
            }
            case "hold":
            case "drag":
            {
                // the path is the line less its command and its last one (hold) or two (drag) numbers;
                // a last word "show" lists what is shown while the finger is still down
                string[] words = command.Substring(5).Trim().Split(' ');
                bool showHeld = words.Length > 1 && words[words.Length - 1] == "show";
                if (showHeld) words = words.Take(words.Length - 1).ToArray();
                int numbers = parts[0] == "hold" ? 1 : 2;
                string path = string.Join(" ", words.Take(words.Length - numbers));
                float[] values = words.Skip(words.Length - numbers).Select(w => float.Parse(w, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                PointerEventData finger = EventSystem.Press(Find(path));
                if (finger == null) { Console.WriteLine("no object " + path); break; }
                EngineLoop.Tick();
                if (numbers == 1) EngineLoop.Run(values[0]);
                else
                    for (int step = 0; step < 5; step++)
                    {
                        EventSystem.Move(finger, new Vector2(values[0], values[1]) / 5f);
                        EngineLoop.Run(0.15f);
                    }
                if (showHeld) Console.Write(Show());
                Console.WriteLine(parts[0] + " " + path + ": " + EventSystem.Release(finger));
                EngineLoop.Tick();
                break;
            }
            case "type":
            {
                GameObject go = Find(parts[1]);
                InputField field = go == null ? null : go.GetComponent<InputField>();
                if (field == null) { Console.WriteLine("no input field " + parts[1]); break; }
                string text = parts.Length > 2 ? parts[2] : string.Empty;
                field.text = text;
                field.onEndEdit.Invoke(text);
                EngineLoop.Tick();
                break;
            }
            case "show":
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
        return true;
    }

    /// <summary>The active object at a path from a scene root ("DyUIRoot/LoginPage/mLoginButton");
    /// a segment NAME[K] is the K-th (from 0) of the children of that name.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            if (root.transform.parent != null || root.name != names[0]) continue;
            Transform t = root.transform;
            foreach (string segment in names.Skip(1))
            {
                t = Child(t, segment);
                if (t == null) break;
            }
            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
        }
        return null;
    }

    static Transform Child(Transform parent, string segment)
    {
        Transform named = parent.Find(segment);
        if (named != null) return named;
        int open = segment.LastIndexOf('[');
        if (open < 0 || !segment.EndsWith("]") || !int.TryParse(segment.Substring(open + 1, segment.Length - open - 2), out int index)) return null;
        string name = segment.Substring(0, open);
        for (int i = 0; i < parent.childCount; i++)
            if (parent.GetChild(i).name == name && index-- == 0) return parent.GetChild(i);
        return null;
    }

    /// <summary>Every active object as its path, with the text it shows.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null))
            Show(root.transform, root.name, sb);
        return sb.ToString();
    }

    static void Show(Transform t, string path, StringBuilder sb)
    {
        if (!t.gameObject.activeInHierarchy) return;
        InputField field = t.GetComponent<InputField>();
        Text text = t.GetComponent<Text>();
        sb.Append(path);
        if (field != null) sb.Append(" [").Append(field.text).Append(']');
        else if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) sb.Append(" \"").Append(text.text).Append('"');
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++)
        {
            string name = t.GetChild(i).name;
            int same = 0, before = 0;
            for (int j = 0; j < t.childCount; j++)
                if (t.GetChild(j).name == name) { same++; if (j < i) before++; }
            Show(t.GetChild(i), path + "/" + (same > 1 ? name + "[" + before + "]" : name), sb);
        }
    }
}
