using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is global: one test at a time, each from a fresh start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
    }

    protected string Output => output.ToString();

    protected int Printed(string line) => Output.Split(Environment.NewLine).Count(l => l == line);

    protected static void Boot(params string[] settings) => Program.Boot(settings);

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    // Begins a match through the main menu and runs the board's first frame.
    protected static void Play(params string[] settings)
    {
        Boot(settings.Length > 0 ? settings : new[] { "Time=3", "gameGoal=150", "Rounds=3" });
        Do("click MainMenu Play", "wait 0.01");
    }

    protected static T Get<T>(string name) => Program.Find(name).GetComponent<T>();

    protected static float X(Transform transform) => transform.GetComponent<RectTransform>().anchoredPosition.x;

    protected static bool Shown(string name) => Program.Find(name).activeInHierarchy;

    protected static bool Loaded(string scene) => Engine.Scenes.Any(s => s.name == scene);
}
