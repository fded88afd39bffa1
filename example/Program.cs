// The console host: plays Unity's part for the game's scripts. It loads the scenes of Scenes.cs, starting at
// MainMenu, and takes the player's input as typed commands, one a line, running one frame after each.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    const string Help = "commands: look, click OBJECT METHOD [ARG], key escape, enter TRIGGER OBJECT, exit TRIGGER OBJECT, wait SECONDS, prefs, quit";

    /// <summary>
    /// Runs Start before printing help, then hands each input line to Do until a script sets
    /// Host.quit, input ends (ReadLine gives null) or the trimmed line is quit.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine(Help);
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Do(line);
    }

    /// <summary>
    /// Host.Start queues and builds build-settings scene 0 (MainMenu); the extra Frame gives its
    /// scripts Awake, Start and one Update before any command.
    /// </summary>
    public static void Start()
    {
        Host.Start(Scenes.BuildSettings, Scenes.Build);
        Host.Frame();
    }

    public static void Do(string line)
    {
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.Length > 0 ? w[0] : "")
            {
                case "look":
                    Console.Write(Host.Look());
                    break;
                case "prefs":
                    Console.WriteLine(Host.Prefs());
                    break;
                case "wait":
                    // Frames run while t < seconds, and t grows by the unscaled 1/64. So wait 1
                    // runs 64 frames, and wait 0.2 runs 13 (12/64 < 0.2 ≤ 13/64).
                    for (float t = 0; t < float.Parse(w[1], CultureInfo.InvariantCulture); t += Host.frameTime)
                        Host.Frame();
                    return;
                case "key":
                    Host.Press(Enum.Parse<KeyCode>(w[1], true));
                    break;
                case "click":
                    Find(w[1]).SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null);
                    break;
                case "enter":
                case "exit":
                    Find(w[1]).SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", Find(w[2]).GetComponent<Collider>());
                    break;
                default:
                    Console.WriteLine(Help);
                    return;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine(e.Message + "\n" + Help);
            return;
        }
        // Settle comes first, so a scene load the command asked for is taken and this frame
        // already runs the new scene's Awake and Start.
        Host.Settle();
        Host.Frame();
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("No active object " + name);

    /// <summary>
    /// "1" gives an int and "0.5" (invariant culture) a float. Any other word gives the transform
    /// of the active object with that name, or an ArgumentException.
    /// </summary>
    static object Arg(string s)
    {
        if (int.TryParse(s, out var i))
            return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f))
            return f;
        return Find(s).transform;
    }
}
