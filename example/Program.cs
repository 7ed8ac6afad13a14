using System;
using System.Globalization;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: registers the two scenes, starts the menu and takes one command a line
/// from standard input, the player's input device (the README lists the commands).
/// </summary>
public static class Program
{
    public static void RegisterScenes()
    {
        EngineHost.RegisterScene(0, MenuScene.Build);
        EngineHost.RegisterScene(1, GameScene.Build);
    }

    static void Main()
    {
        PlayerPrefs.UseFile("playerprefs.txt");
        RegisterScenes();
        EngineHost.LoadScene(0);
        EngineHost.Frame();
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Run(line.Trim());
            }
            catch (Exception error)
            {
                Console.WriteLine("error: " + error.Message);
            }
        }
    }

    static void Run(string line)
    {
        string[] words = line.Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : string.Empty;
        int last = argument.LastIndexOf(' ');
        string head = last < 0 ? argument : argument.Substring(0, last), tail = argument.Substring(last + 1);
        switch (words[0])
        {
            case "show":
                Show();
                break;
            case "prefs":
                foreach (string entry in PlayerPrefs.Lines())
                {
                    Console.WriteLine(entry);
                }
                break;
            case "click" when EngineHost.Click(GameObject.Find(argument)):
                break;
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                EngineHost.Run(seconds);
                break;
            case "hold":
                CF2Input.Hold(argument);
                break;
            case "release":
                CF2Input.Release(argument);
                break;
            case "press":
                CF2Input.Hold(argument);
                EngineHost.Frame();
                CF2Input.Release(argument);
                break;
            case "axis" when float.TryParse(tail, NumberStyles.Float, CultureInfo.InvariantCulture, out float value):
                CF2Input.SetAxis(head, value);
                break;
            case "hit" when GameObject.Find(head) && GameObject.Find(tail):
                EngineHost.Collide(GameObject.Find(tail), GameObject.Find(head));
                break;
            case "enter" or "leave" when GameObject.Find(argument) && GameObject.FindGameObjectWithTag("Player"):
                EngineHost.Trigger(GameObject.Find(argument), GameObject.FindGameObjectWithTag("Player").GetComponent<Collider>(), words[0] == "enter");
                break;
            case "state" when GameObject.Find(head)?.GetComponent<Animator>() != null:
                GameObject.Find(head).GetComponent<Animator>().Play(tail);
                break;
            case "net" when argument is "on" or "off":
                Application.internetReachability = argument == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                break;
            default:
                Console.WriteLine($"unknown command, or no such object: {line}");
                break;
        }
    }

    /// <summary>What a player would see: the active objects, the GUI of the last frame, player, camera and cursor.</summary>
    static void Show()
    {
        foreach (GameObject root in EngineHost.Roots())
        {
            Print(root, root.name);
        }
        foreach (string drawn in EngineHost.drawn)
        {
            Console.WriteLine("gui: " + drawn);
        }
        foreach (Transform found in new[] { GameObject.FindGameObjectWithTag("Player")?.transform, GameObject.FindObjectOfType<Camera>()?.transform })
        {
            if (found)
            {
                Console.WriteLine($"{found.gameObject.name} at {found.position}, rotation {found.rotation.eulerAngles}");
            }
        }
        Console.WriteLine($"cursor {CFCursor.lockState}, {(CFCursor.visible ? "visible" : "hidden")}");
    }

    static void Print(GameObject obj, string path)
    {
        if (!obj.activeSelf)
        {
            return;
        }
        Text text = obj.GetComponent<Text>();
        Image image = obj.GetComponent<Image>();
        AudioSource audio = obj.GetComponent<AudioSource>();
        Console.WriteLine(path + (text != null ? $" \"{text.text}\"" : string.Empty)
            + (image != null && image.fillAmount < 1 ? $" fill {image.fillAmount:F2}" : string.Empty)
            + (audio != null && audio.mute ? " muted" : string.Empty));
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            Print(obj.transform.GetChild(i).gameObject, path + "/" + obj.transform.GetChild(i).gameObject.name);
        }
    }
}
