// The start: does the engine's part. Loads the main menu, clicks "Start Game", then plays the
// battle at 30 frames a second with the input given as arguments, in order:
//   KEY:SECONDS  a KeyCode name held that long    wait:SECONDS  no input
//   click:X,Y    a mouse click at that screen pixel, y from the bottom
// Once a second it prints the screen. It ends when the input runs out or another level is loaded.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    static int frames;

    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Load(0);
        Host.Step(Scenes.Frame);
        Scenes.Click("Start Game");
        while (Application.loadedLevel == 0) Host.Step(Scenes.Frame);
        if (args.Length == 0) args = new[] { "Space:2", "W:1", "LeftArrow:2", "wait:1" };
        foreach (var arg in args)
        {
            var parts = arg.Split(':');
            float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
            if (parts[0] == "click")
            {
                var xy = parts[1].Split(',');
                Host.Click(Number(xy[0]), Number(xy[1]));
                Play(Scenes.Frame);
            }
            else if (parts[0] == "wait") Play(Number(parts[1]));
            else
            {
                var key = Enum.Parse<KeyCode>(parts[0]);
                Host.SetKey(key, true);
                Play(Number(parts[1]));
                Host.SetKey(key, false);
            }
            if (Application.loadedLevel != 1)
            {
                Console.WriteLine($"Level {Application.loadedLevel} was loaded: the run ends.");
                return;
            }
        }
        if (frames % 30 != 0) PrintScreen();
    }

    static void Play(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Scenes.Frame) && Application.loadedLevel == 1; i++)
        {
            Host.Step(Scenes.Frame);
            if (++frames % 30 == 0) PrintScreen();
        }
    }

    static void PrintScreen()
    {
        var player = PlayerPlaneControl.sharedInstance().transform;
        var buttons = GUI.buttons.Select(b => "[" + b.text + "]");
        Console.WriteLine($"{frames * Scenes.Frame:F1}s | " + string.Join(" | ", Scenes.hudLabels.Select(l => l.text))
            + $" | player at {player.position} heading {player.rotation.eulerAngles.y:F0}"
            + $" | enemies {SpawnPointController.sharedInstance().totalEnemyNumber} kills {PlayerPrefs.GetInt("destroy20Enemies")} "
            + string.Join(" ", buttons));
    }
}
