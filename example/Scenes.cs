// The host's part: the scenes of the game's build settings, built in code with the objects, names and
// wiring that the scripts look up, as Unity would load them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Array order is the build index: MainMenu 0, BusSelection 1, LevelSelection 2, Level1 3
    /// through Level10 12, and Environment Selection 13. Host.Start loads index 0.
    /// </summary>
    public static readonly string[] BuildSettings =
    {
        "MainMenu", "BusSelection", "LevelSelection", "Level1", "Level2", "Level3", "Level4", "Level5",
        "Level6", "Level7", "Level8", "Level9", "Level10", "Environment Selection"
    };

    /// <summary>
    /// The GameObject constructor adds the object to Host.objects, the current scene. An inactive
    /// object, and every child under it, stays out of GameObject.Find and gets no Awake until
    /// activated.
    /// </summary>
    static GameObject New(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        if (parent != null)
            o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Names count from 1, so Children(x, "img", 4) makes img1 to img4, with imgN at array index
    /// N-1.
    /// </summary>
    static GameObject[] Children(GameObject parent, string name, int count, bool active = true) =>
        Enumerable.Range(1, count).Select(i => New(name + i, parent, active)).ToArray();

    /// <summary>
    /// Every scene gets a buttonclick AudioSource, since BusSelectionScript.playClick finds it by
    /// name. LevelSelection is tested before the Level prefix, which it also matches. Level1 to
    /// Level10 share one layout, and Environment Selection gets only buttonclick.
    /// </summary>
    public static void Build(string scene)
    {
        New("buttonclick").AddComponent<AudioSource>();
        if (scene == "MainMenu")
            MainMenu();
        else if (scene == "BusSelection")
            BusSelection();
        else if (scene == "LevelSelection")
            LevelSelection();
        else if (scene.StartsWith("Level"))
            Level();
    }

    static void MainMenu()
    {
        var menu = New("MainMenu").AddComponent<MainMenuScriptNew>();
        menu.MainMenuButtons = New("MainMenuButtons");
        menu.RateUsDialog = New("RateUsDialog");
        menu.rateAnimBack = menu.RateUsDialog.AddComponent<Animator>();
        menu.ExitDialog = New("ExitDialog");
        menu.exitAnim = menu.ExitDialog.AddComponent<Animator>();
        var slideshow = New("Slideshow").AddComponent<MainMenuAnimationScript>();
        // The four slideshow images start inactive, so none shows until a script activates one.
        var images = Children(slideshow.gameObject, "img", 4, false);
        (slideshow.img1, slideshow.img2, slideshow.img3, slideshow.img4) = (images[0], images[1], images[2], images[3]);
    }

    static void BusSelection()
    {
        New("BusSelection").AddComponent<BusSelectionScript>();
        var camera = New("MenuCamera").AddComponent<MenuCamControl>();
        // Mounts have no parent. The camera starts on Mount1, and Mount2 sits 8 units further
        // along x.
        var mounts = Children(null, "Mount", 2);
        mounts[0].transform.position = new Vector3(0, 2, -10);
        mounts[1].transform.position = new Vector3(8, 2, -10);
        camera.currentMount = mounts[0].transform;
        var lights = New("Spotlights").AddComponent<OnSpotLight>();
        var spots = Children(lights.gameObject, "Spotlight", 3);
        (lights.spotlight1, lights.spotlight2, lights.spotlight3) = (spots[0], spots[1], spots[2]);
    }

    static void LevelSelection()
    {
        New("Click").AddComponent<AudioSource>();
        New("Loading").AddComponent<Image>().enabled = false;
        New("Ads").AddComponent<GoogleMobileAdsDemoScript>();
        var levels = New("LevelSelectionScript").AddComponent<LevelSelectionScript>();
        // Both level screens get ten locks, Lock1 to Lock10, under their own parents;
        // GameObject.Find("Lock1") returns the first built, under LevelSelectionScript.
        levels.locks = Children(levels.gameObject, "Lock", 10);
        var screen = New("LevelSelection").AddComponent<LevelSelection>();
        screen.locks = Children(screen.gameObject, "Lock", 10);
        New("LevelSelectionScroll").AddComponent<LevelSelectionScriptScroll>();
    }

    static void Level()
    {
        New("Ads").AddComponent<GoogleMobileAdsDemoScript>();
        // Both buses are built active and handed to VehicleManager, Gameplay and FinalPosition
        // alike.
        var buses = new[] { Bus("Bus1"), Bus("Bus2") };
        New("VehicleManager").AddComponent<EVP.VehicleManager>().vehicles =
            buses.Select(b => b.GetComponent<EVP.VehicleController>()).ToArray();

        var game = New("Gameplay").AddComponent<GameplayScript>();
        game.Player = buses;
        game.GameButtons = new[] { New("ForwardButton"), New("JumpButton") };
        game.coinText = New("Coins").AddComponent<Text>();
        game.TimeText = New("Time").AddComponent<Text>();
        game.LevelTime = 60;
        game.gameSounds = New("GameSounds");
        // The three sounds are children of GameSounds, in this order; only BGSound plays from the
        // start.
        var sounds = new[] { "BGSound", "LevelFailSound", "LevelCompleteSound" }
            .Select(s => New(s, game.gameSounds).AddComponent<AudioSource>()).ToArray();
        sounds[0].Play();
        // The completion and failure objects start inactive; companim and failanim are one-element
        // arrays holding those same objects.
        game.gameComplete = New("LevelComplete", null, false);
        game.companim = new[] { game.gameComplete };
        game.gameFail = New("LevelFailed", null, false);
        game.failanim = new[] { game.gameFail };
        game.plzWait = New("PleaseWait", null, false);
        game.GameCompleteDialog = New("GameCompleteDialog", null, false);
        game.GameCompleteDialog.AddComponent<GameCompleteScript>();
        game.GameFailDialog = New("GameFailDialog", null, false);
        game.GameFailDialog.AddComponent<GameFailScript>().coinText = New("FailCoins", game.GameFailDialog).AddComponent<Text>();
        foreach (var o in new[] { game.gameComplete, game.gameFail, buses[0], buses[1] })
            o.AddComponent<Animator>();

        var objective = New("ObjectiveDialog").AddComponent<ObjectiveDialogScript>();
        objective.ObjectiveDialog = objective.gameObject;
        objective.objectiveClose = objective.gameObject.AddComponent<Animator>();

        var spot = New("FinalPosition").AddComponent<FinalPositionScript>();
        // The parking spot sits at z = 40, with Marker as its child.
        spot.transform.position = new Vector3(0, 0, 40);
        New("Marker", spot.gameObject);
        // Characters is inactive, so the three passengers are hidden and get no Awake until
        // Characters is activated, though each is active itself. Their splineMove starts disabled.
        spot.Characters = New("Characters", spot.gameObject, false);
        foreach (var passenger in Children(spot.Characters, "Passenger", 3))
        {
            passenger.AddComponent<SWS.splineMove>().enabled = false;
            passenger.AddComponent<Animator>();
        }
        // The parking image starts inactive and empty: fill 0 instead of Image's default 1.
        spot.parkingImage = New("ParkingImage", null, false).AddComponent<Image>();
        spot.parkingImage.fillAmount = 0;
        spot.MainCamera = New("MainCamera");
        spot.ParkingCamera = New("ParkingCamera", null, false);
        spot.Buses = buses;
        spot.busanim = buses;

        var fail = New("FailCollider").AddComponent<GameFailedScript2>();
        fail.watchVideo = New("WatchVideo", null, false);
        // The loading bar is a child of the inactive WatchVideo object, so it is hidden with it;
        // it starts at fill 0.
        fail.loadingBar = New("LoadingBar", fail.watchVideo).AddComponent<Image>();
        fail.loadingBar.fillAmount = 0;
        fail.speed = 20;
    }

    /// <summary>
    /// Each bus carries the Player tag and a Collider, which the enter and exit commands pass as
    /// the trigger argument.
    /// </summary>
    static GameObject Bus(string name)
    {
        var bus = New(name);
        bus.tag = "Player";
        bus.AddComponent<Rigidbody>();
        bus.AddComponent<Collider>();
        bus.AddComponent<playerController>();
        bus.AddComponent<EVP.VehicleController>();
        return bus;
    }
}
