// The jobs, played through the example host's scenes and commands as a player would.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        Program.Start();
    }

    static void Do(params string[] lines) => Array.ForEach(lines, Program.Do);

    static string Scene => Application.loadedLevelName;

    [Fact]
    public void Play_loads_bus_selection()
    {
        Do("click MainMenu PlayButtonClicked");
        Assert.Equal("BusSelection", Scene);
    }
}
