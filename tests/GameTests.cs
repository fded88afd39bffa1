// The game, played through the example host's scenes and commands as a player would.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Host, PlayerPrefs, Time and Console are static and shared, so parallel runs are disabled. xUnit
/// builds a new instance per test, so each test starts from the constructor's fresh run.
/// </summary>
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Output goes to a StringWriter so tests can search printed ads, URLs and exception lines.
    /// Program.Start then clears prefs and ads, resets timeScale and loads MainMenu with one frame.
    /// </summary>
    public GameTests()
    {
        System.Console.SetOut(output);
        Program.Start();
    }

    /// <summary>
    /// Each line runs in order through Program.Do, so every non-wait command also settles a scene
    /// load and runs one frame.
    /// </summary>
    static void Do(params string[] lines) => System.Array.ForEach(lines, Program.Do);

    static string Scene => Application.loadedLevelName;

    /// <summary>
    /// True only for an active object whose parents are all active.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Needs the object shown: otherwise GameObject.Find gives null and the call throws.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// The bus argument is the zero-based button index; the stored SelectedBus is one more.
    /// </summary>
    static void ToLevelSelection(int bus = 0) => Do("click MainMenu PlayButtonClicked", "click BusSelection BusButtonClicked " + bus);

    // From the menu: bus 1, the level, the objective's OK.
    static void PlayLevel(int level = 1) => Do("click MainMenu PlayButtonClicked", "click BusSelection BusButtonClicked 0",
        "click LevelSelectionScript LevelButtonClicked " + (level - 1), "click ObjectiveDialog OkButtonClicked");

    [Fact]
    public void Play_loads_bus_selection()
    {
        Do("click MainMenu PlayButtonClicked");
        Assert.Equal("BusSelection", Scene);
    }

    /// <summary>
    /// wait 6 runs 384 frames, six scaled seconds after the start frame.
    /// </summary>
    [Fact]
    public void Slideshow_shows_one_image_at_a_time()
    {
        Do("wait 6");
        Assert.False(Shown("img1"));
        Assert.True(Shown("img2"));
    }

    /// <summary>
    /// With totalLevels 3, locks[2] (Lock3) is hidden and locks[3] (Lock4) shown. This screen's
    /// argument 2 loads Level2, whereas LevelSelectionScript's argument is zero-based (1 loads
    /// Level2).
    /// </summary>
    [Fact]
    public void Second_level_screen_unlocks_from_totalLevels_and_loads_the_level()
    {
        PlayerPrefs.SetInt("totalLevels", 3);
        ToLevelSelection();
        var locks = Object.FindObjectOfType<LevelSelection>().locks;
        Assert.False(locks[2].activeSelf);
        Assert.True(locks[3].activeSelf);
        Do("click LevelSelection levelBtnClick 2");
        Assert.Equal("Level2", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
    }

    /// <summary>
    /// Host.Try prints every exception a script throws, type name included, so the output check
    /// catches a throw when ten locks meet totalLevels 11. Do ignores Host.quit, so the back click
    /// still runs.
    /// </summary>
    [Fact]
    public void Second_level_screen_after_level_ten_back_and_escape()
    {
        PlayerPrefs.SetInt("totalLevels", 11);
        ToLevelSelection();
        Assert.All(Object.FindObjectOfType<LevelSelection>().locks, l => Assert.False(l.activeSelf));
        Assert.DoesNotContain("Exception", output.ToString());
        Do("key escape");
        Assert.True(Host.quit);
        Do("click LevelSelection backBtnClick");
        Assert.Equal("BusSelection", Scene);
    }

    /// <summary>
    /// LevelFailed appears between 4.9 and 5.1 scaled seconds after the collision frame: 314
    /// frames, then 13 more.
    /// </summary>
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

    /// <summary>
    /// Program.Start's MainMenu counts as the first visit, so the second Play-then-Back trip is the
    /// third. After Later the dialog still shows 91 frames (about 1.42 s) on.
    /// </summary>
    [Fact]
    public void Rate_dialog_on_the_third_visit_until_rated()
    {
        Do("click MainMenu PlayButtonClicked", "click BusSelection BackButtonClicked");
        Assert.False(Shown("RateUsDialog"));
        Do("click MainMenu PlayButtonClicked", "click BusSelection BackButtonClicked");
        Assert.True(Shown("RateUsDialog"));
        Assert.False(Shown("MainMenuButtons"));
        Do("click MainMenu LaterButtonClicked", "wait 1.4");
        Assert.True(Shown("RateUsDialog"));
        Do("wait 0.2", "click MainMenu ShowRateDialog", "click MainMenu LikeButtonClicked");
        Assert.True(Shown("MainMenuButtons"));
        Assert.Contains("Opened URL: market://details", output.ToString());
        for (int visit = 4; visit <= 6; visit++)
            Do("click MainMenu PlayButtonClicked", "click BusSelection BackButtonClicked");
        Assert.False(Shown("RateUsDialog"));
    }

    /// <summary>
    /// The dialog is still up 91 frames (1.42 s) after No and is gone after 104 (1.625 s).
    /// </summary>
    [Fact]
    public void Exit_dialog_shows_an_ad_closes_on_no_and_quits_on_yes()
    {
        Do("key escape");
        Assert.True(Shown("ExitDialog"));
        Assert.Contains("Unity Ads: an ad is shown", output.ToString());
        Do("click MainMenu NoButtonClicked", "wait 1.4");
        Assert.True(Shown("ExitDialog"));
        Do("wait 0.2");
        Assert.False(Shown("ExitDialog"));
        Do("click MainMenu QuitButtonClicked", "click MainMenu YesButtonClicked");
        Assert.True(Host.quit);
    }

    /// <summary>
    /// Positions compare as strings rounded to two decimals, so the camera must land within 0.005
    /// of Mount2 after about two seconds.
    /// </summary>
    [Fact]
    public void Menu_camera_glides_to_its_new_mount()
    {
        Do("click MainMenu PlayButtonClicked", "click MenuCamera setMount Mount2", "wait 2");
        Assert.Equal(GameObject.Find("Mount2").transform.position.ToString(), GameObject.Find("MenuCamera").transform.position.ToString());
    }

    /// <summary>
    /// After the Play click's frame no light is on; after 64 more frames the first is on, and after
    /// 128 the third.
    /// </summary>
    [Fact]
    public void Spotlights_come_on_one_after_another()
    {
        Do("click MainMenu PlayButtonClicked");
        Assert.False(Shown("Spotlight1"));
        Do("wait 1");
        Assert.True(Shown("Spotlight1"));
        Assert.False(Shown("Spotlight2"));
        Do("wait 1");
        Assert.True(Shown("Spotlight3"));
    }

    [Fact]
    public void Bus_button_stores_the_bus_and_back_buttons_lead_home()
    {
        ToLevelSelection(1);
        Assert.Equal("LevelSelection", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedBus"));
        Do("click LevelSelectionScript BackButtonClicked", "click BusSelection BackButtonClicked");
        Assert.Equal("MainMenu", Scene);
    }

    /// <summary>
    /// The Loading image is fetched before the click: once Level2 loads, Host.objects holds only
    /// the new scene, and Find could not reach it.
    /// </summary>
    [Fact]
    public void Level_button_unlocked_from_totalLevels_loads_the_level_with_an_ad()
    {
        PlayerPrefs.SetInt("totalLevels", 2);
        ToLevelSelection();
        var locks = Object.FindObjectOfType<LevelSelectionScript>().locks;
        Assert.False(locks[1].activeSelf);
        Assert.True(locks[2].activeSelf);
        var loading = Get<Image>("Loading");
        Do("click LevelSelectionScript LevelButtonClicked 1");
        Assert.True(loading.enabled);
        Assert.Equal("Level2", Scene);
        Assert.Contains("AdMob: an interstitial is shown", output.ToString());
    }

    [Fact]
    public void Scroll_screen_level_button_loads_the_environment_selection()
    {
        ToLevelSelection();
        Do("click LevelSelectionScroll LevelButtonClicked 4");
        Assert.Equal("Environment Selection", Scene);
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));
    }

    /// <summary>
    /// Level-1(Clone) is how Instantiate names a copy of an object called Level-1. wait 63 still
    /// runs its frames once timeScale is 0, since the wait step is unscaled.
    /// </summary>
    [Fact]
    public void Level_runs_the_selected_bus_and_fails_when_time_runs_out()
    {
        ToLevelSelection(1);
        Do("click LevelSelectionScript LevelButtonClicked 0");
        Assert.True(Shown("Bus2"));
        Assert.False(Shown("Bus1"));
        Assert.True(Shown("Level-1(Clone)"));
        Assert.False(Shown("ForwardButton"));
        Do("click ObjectiveDialog OkButtonClicked", "wait 1.5");
        Assert.True(Shown("ForwardButton"));
        Assert.Equal("0 : 58", Get<Text>("Time").text);
        Do("wait 63");
        Assert.True(Shown("GameFailDialog"));
        Assert.Equal(0, Time.timeScale);
    }

    /// <summary>
    /// isGamePaused is static and Program.Start does not reset it, so the test sets it back itself.
    /// 4480 paused frames leave the timer at 0 : 58.
    /// </summary>
    [Fact]
    public void Level_timer_is_frozen_while_paused()
    {
        PlayLevel();
        Do("wait 1");
        PauseMenuScript.isGamePaused = true;
        Do("wait 70");
        PauseMenuScript.isGamePaused = false;
        Assert.Equal("0 : 58", Get<Text>("Time").text);
        Assert.False(Shown("LevelFailed"));
    }

    /// <summary>
    /// Each frame with input 1 moves the bus 10/64 on z, so 64 wait frames plus click frames give
    /// about 10. Rigidbody here only stores the jump's upward velocity and never moves the bus.
    /// </summary>
    [Fact]
    public void Drive_buttons_move_and_lift_the_bus()
    {
        PlayLevel();
        var bus = GameObject.Find("Bus1").transform;
        Do("click Gameplay forwarDown 1", "wait 1", "click Gameplay forwarDown 0");
        var z = bus.position.z;
        Do("wait 1", "click Gameplay jumpClick");
        Assert.InRange(z, 9, 11);
        Assert.Equal(z, bus.position.z);
        Assert.True(bus.GetComponent<Rigidbody>().velocity.y > 0);
    }

    /// <summary>
    /// After 72 frames (1.125 s) the bus must stand at the spot's z = 40. Get on Passenger3 only
    /// works once Characters is active, since an inactive parent hides it from Find.
    /// </summary>
    [Fact]
    public void Parking_fills_then_snaps_the_bus_and_passengers_walk()
    {
        PlayLevel();
        Do("enter FinalPosition Bus1", "wait 0.5");
        Assert.InRange(Get<Image>("ParkingImage").fillAmount, 0.4f, 0.6f);
        Do("wait 0.6");
        Assert.Equal(40, GameObject.Find("Bus1").transform.position.z);
        Assert.True(Get<Rigidbody>("Bus1").isKinematic);
        Assert.True(Shown("ParkingCamera"));
        Assert.False(Shown("MainCamera"));
        Assert.False(Shown("Marker"));
        Do("wait 1.5");
        Assert.True(Get<Animator>("Bus1").GetBool("open"));
        Assert.True(Get<Animator>("Passenger3").GetBool("walk"));
        Assert.True(Get<SWS.splineMove>("Passenger3").enabled);
    }

    /// <summary>
    /// The image is fetched while shown, because after the exit it is hidden and Find could no
    /// longer return it.
    /// </summary>
    [Fact]
    public void Leaving_the_spot_early_empties_the_parking_image()
    {
        PlayLevel();
        Do("enter FinalPosition Bus1", "wait 0.5");
        var image = Get<Image>("ParkingImage");
        Do("exit FinalPosition Bus1", "wait 1");
        Assert.False(Shown("ParkingImage"));
        Assert.Equal(0, image.fillAmount);
        Assert.True(Shown("Marker"));
    }

    /// <summary>
    /// In a fresh run totalLevels starts unset; completing level 1 must store 2 and 1000 cash, with
    /// the dialog up within 237 frames (3.7 s).
    /// </summary>
    [Fact]
    public void Completing_the_newest_level_unlocks_the_next_and_pays()
    {
        PlayLevel();
        Do("click Gameplay ShowGameComplete");
        Assert.True(Get<Animator>("LevelComplete").GetBool("Show"));
        Assert.True(Get<AudioSource>("LevelCompleteSound").isPlaying);
        Assert.Equal(2, PlayerPrefs.GetInt("totalLevels"));
        Assert.Equal(1000, PlayerPrefs.GetInt("UserCash"));
        Do("wait 3.7");
        Assert.True(Shown("GameCompleteDialog"));
        Assert.Contains("AdMob: an interstitial is shown", output.ToString());
    }

    /// <summary>
    /// Level 3 with totalLevels 5 must leave totalLevels alone and pay 3000, against the 1000 that
    /// level 1 pays in the test above.
    /// </summary>
    [Fact]
    public void Replaying_an_older_level_pays_its_cash_and_unlocks_nothing()
    {
        PlayerPrefs.SetInt("totalLevels", 5);
        PlayLevel(3);
        Do("click Gameplay ShowGameComplete");
        Assert.Equal(5, PlayerPrefs.GetInt("totalLevels"));
        Assert.Equal(3000, PlayerPrefs.GetInt("UserCash"));
    }

    [Fact]
    public void Complete_dialog_next_loads_the_next_level_and_home_shows_an_ad()
    {
        PlayLevel();
        Do("click Gameplay ShowGameComplete", "wait 4", "click GameCompleteDialog NextButtonClicked");
        Assert.Equal("Level2", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal(1, Time.timeScale);
        Do("click ObjectiveDialog OkButtonClicked", "click Gameplay ShowGameComplete", "wait 4", "click GameCompleteDialog HomeButtonClicked");
        Assert.Equal("MainMenu", Scene);
        Assert.Contains("Unity Ads: an ad is shown", output.ToString());
    }

    /// <summary>
    /// Level10 is the last level in the build settings.
    /// </summary>
    [Fact]
    public void Next_after_level_ten_goes_to_the_main_menu()
    {
        PlayerPrefs.SetInt("totalLevels", 10);
        PlayLevel(10);
        Do("click Gameplay ShowGameComplete", "wait 4", "click GameCompleteDialog NextButtonClicked");
        Assert.Equal("MainMenu", Scene);
    }

    /// <summary>
    /// Nine seconds covers the whole fail sequence before the dialog's coin text is read.
    /// </summary>
    [Fact]
    public void Fail_dialog_shows_the_coins_and_restarts_the_level()
    {
        PlayLevel(2);
        Do("enter FailCollider Bus1", "wait 9");
        Assert.Equal("0+", Get<Text>("FailCoins").text);
        Do("click GameFailDialog RestartButtonClicked");
        Assert.Equal("Level2", Scene);
        Assert.True(Shown("ObjectiveDialog"));
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// A second Host.Start replaces the constructor's run, leaving Advertisement uninitialised so
    /// IsReady is false. Level1 loads directly with SelectedBus set by hand, and since Load only
    /// queues, Settle builds it.
    /// </summary>
    [Fact]
    public void Fail_collider_without_an_ad_is_game_over_at_once()
    {
        Host.Start(Scenes.BuildSettings, Scenes.Build);
        PlayerPrefs.SetInt("SelectedBus", 1);
        Application.LoadLevel("Level1");
        Host.Settle();
        Do("click ObjectiveDialog OkButtonClicked", "enter FailCollider Bus1");
        Assert.False(Shown("WatchVideo"));
        Assert.True(Shown("LevelFailed"));
    }

    /// <summary>
    /// The video click comes 129 frames (about 2 s) after the collision, inside the roughly 5 s
    /// window of the fail-collider test.
    /// </summary>
    [Fact]
    public void Video_button_in_time_gives_the_bus_back()
    {
        PlayLevel();
        Do("enter FailCollider Bus1", "wait 2", "click FailCollider VideoButtonClicked", "wait 5");
        Assert.True(Shown("ForwardButton"));
        Assert.False(Shown("WatchVideo"));
        Assert.False(Shown("LevelFailed"));
        Assert.Contains("Unity Ads: an ad is shown", output.ToString());
    }
}
