// The jobs, played through the example host's scenes and commands as a player would.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        System.Console.SetOut(output);
        Program.Start();
    }

    static void Do(params string[] lines) => System.Array.ForEach(lines, Program.Do);

    static string Scene => Application.loadedLevelName;

    static bool Shown(string name) => GameObject.Find(name) != null;

    // From the menu: bus 1, the level, the objective's OK.
    static void PlayLevel(int level = 1) => Do("click MainMenu PlayButtonClicked", "click BusSelection BusButtonClicked 0",
        "click LevelSelectionScript LevelButtonClicked " + (level - 1), "click ObjectiveDialog OkButtonClicked");

    [Fact]
    public void Play_loads_bus_selection()
    {
        Do("click MainMenu PlayButtonClicked");
        Assert.Equal("BusSelection", Scene);
    }

    [Fact]
    public void Slideshow_shows_one_image_at_a_time()
    {
        Do("wait 6");
        Assert.False(Shown("img1"));
        Assert.True(Shown("img2"));
    }

    [Fact]
    public void Second_level_screen_unlocks_from_totalLevels_and_loads_the_level()
    {
        PlayerPrefs.SetInt("totalLevels", 3);
        Do("click MainMenu PlayButtonClicked", "click BusSelection BusButtonClicked 0");
        var locks = Object.FindObjectOfType<LevelSelection>().locks;
        Assert.False(locks[2].activeSelf);
        Assert.True(locks[3].activeSelf);
        Do("click LevelSelection levelBtnClick 2");
        Assert.Equal("Level2", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void Second_level_screen_after_level_ten_back_and_escape()
    {
        PlayerPrefs.SetInt("totalLevels", 11);
        Do("click MainMenu PlayButtonClicked", "click BusSelection BusButtonClicked 0");
        Assert.All(Object.FindObjectOfType<LevelSelection>().locks, l => Assert.False(l.activeSelf));
        Assert.DoesNotContain("Exception", output.ToString());
        Do("key escape");
        Assert.True(Host.quit);
        Do("click LevelSelection backBtnClick");
        Assert.Equal("BusSelection", Scene);
    }

    [Fact]
    public void Fail_collider_offers_a_video_then_game_over_when_the_bar_runs_out()
    {
        PlayLevel();
        Do("enter FailCollider Bus1");
        Assert.False(Shown("ForwardButton"));
        Assert.True(Shown("WatchVideo"));
        Do("wait 4.9");
        Assert.False(Shown("LevelFailed"));
        Do("wait 0.2");
        Assert.False(Shown("WatchVideo"));
        Assert.True(Shown("LevelFailed"));
    }
}
