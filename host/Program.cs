// The host example: does the engine's part and no more. It creates the first scene's objects
// ("DyUIRoot", "Camera" and the start object Boot), runs frames, and passes typed input from
// standard input, one command a line:
//   tap PATH          taps the object at PATH (e.g. DyUIRoot/LoginPage/mLoginButton)
//   type PATH TEXT    sets an InputField's text and ends its editing
//   key NAME          presses a key for one frame (e.g. key Escape)
//   wait SECONDS      runs frames for that long
//   show              lists the active objects and their texts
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
        JosnConfigData config = RenteZo<GameManager>.GetInstance().bfr();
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
                GameObject go = Find(parts[1]);
                Console.WriteLine(go == null ? "no object " + parts[1] : "tap " + parts[1] + ": " + EventSystem.Tap(go));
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

    /// <summary>The active object at a path from a scene root ("DyUIRoot/LoginPage/mLoginButton").</summary>
    public static GameObject Find(string path)
    {
        GameObject found = GameObject.Find(path);
        if (found != null) return found;
        string[] names = path.Split('/');
        foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            if (root.transform.parent != null || root.name != names[0]) continue;
            Transform child = names.Length == 1 ? root.transform : root.transform.Find(string.Join("/", names.Skip(1)));
            if (child != null && child.gameObject.activeInHierarchy) return child.gameObject;
        }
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
        else if (text != null && !string.IsNullOrEmpty(text.text)) sb.Append(" \"").Append(text.text).Append('"');
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), path + "/" + t.GetChild(i).name, sb);
    }
}
