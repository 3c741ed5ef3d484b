/*
 * Builds every scene the game loads directly in code. Register hands Build to the engine, which
 * calls it with a scene name after it has cleared the previous scene's unkept roots. Each builder
 * creates named objects through Add and fills the component fields an inspector would hold. Some
 * objects become dormant prefabs through Engine.Prefab and run only as instantiated copies. The
 * engine runs a builder with messages held back, so every field set here is in place before any
 * Awake, OnEnable or Start. Loading makes the object that carries the game's controllers; Home,
 * MapChoose and Gameplay each build their own camera and screen objects.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The start: there are no scene files here, so each scene the game loads is built in code, with the
/// real components and the values an inspector would hold. Art and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// ThemesChoose builds its prefabs in this order, and Build accepts "MapChoose" followed by any
    /// of these names, such as MapChooseCandy.
    /// </summary>
    public static readonly string[] themes = { "Beach", "Candy", "Farm", "Galaxy", "Garden", "Ocean" };

    /// <summary>
    /// Registers the scene builder with the engine.
    /// </summary>
    public static void Register()
    {
        // Must happen before the first load is stepped, because the engine calls this delegate for
        // every pending scene.
        Engine.sceneBuilder = Build;
    }

    /// <summary>
    /// Matches whole, case-sensitive names.
    /// </summary>
    static void Build(string scene)
    {
        if (scene == "Loading")
        {
            Loading();
        }
        else if (scene == "Home")
        {
            Home();
        }
        else if (scene == "Gameplay")
        {
            Gameplay();
        }
        else if (scene.StartsWith("MapChoose") && themes.Contains(scene.Substring(9)))
        {
            MapChoose();
        }
        else
        {
            // The engine has already destroyed the old scene's unkept roots by now, so an unknown
            // name leaves only the kept objects and this log line.
            Debug.Log("No such scene: " + scene);
        }
    }

    /// <summary>
    /// The first scene: the loading text and the objects that live on across scenes.
    /// </summary>
    static void Loading()
    {
        Add<Camera>("Main Camera");
        var loading = Add<Loading>("Loading");
        loading.loadingTxt = Add<Text>("Text", loading);
        loading.loadingTxt.text = "Loading";

        // Controller, DataController, Ads, Purchaser and ColorController all sit on this one
        // object; Controller's Awake marks it kept, so all five outlive scene changes together. If
        // Loading is built again while a live Controller exists, that Awake destroys the new
        // object with all five components.
        var controller = Add<Controller>("Controller");
        GameObject holder = controller.gameObject;
        // Separate sources for music and sound, so Controller can stop or replace one without
        // touching the other.
        controller.music = holder.AddComponent<AudioSource>();
        controller.sound = holder.AddComponent<AudioSource>();
        // PlayMusic indexes this array, so index 1 is MusicMap and index 2 MusicGameplay.
        controller.musics = new[] { new AudioClip("MusicHome"), new AudioClip("MusicMap"), new AudioClip("MusicGameplay") };
        controller.soundButton = new AudioClip("SoundButton");
        controller.soundRainbowSpot = new AudioClip("SoundRainbowSpot");
        controller.soundPrizeReceive = new AudioClip("SoundPrizeReceive");
        // The overlay prefab never runs itself; Controller.LoadingCanvas instantiates a running
        // copy, and Instantiate points the copy's host at the copy's own Text child.
        controller.loadingCanvasPrefab = Engine.Prefab(new GameObject("WaitLoading"));
        // Add takes any component as the parent, a Transform included.
        controller.loadingCanvasPrefab.AddComponent<WaitLoading>().host = Add<Text>("Text", controller.loadingCanvasPrefab.transform);
        // 600 seconds per life: with 3 lives, UpdateLive turns 1500 elapsed seconds into 2 lives
        // back, moves the last-life time on by 1200 and leaves liveTime at 300.
        holder.AddComponent<DataController>().unitTime = 600;
        var ads = holder.AddComponent<Ads>();
        // These ids live in private fields, so they are set by reflection; each name must match a
        // field declared on Ads.
        Serialized(ads, "idBanner", "banner");
        Serialized(ads, "idInter", "interstitial");
        Serialized(ads, "idVideo", "video");
        var purchaser = holder.AddComponent<Purchaser>();
        // Purchaser reaches the ads through this reference to the Ads on the same object.
        purchaser.ads = ads;
        holder.AddComponent<ColorController>().colorDark = new Color(0.35f, 0.35f, 0.35f, 1);

        var dialog = Add<Dialog>("Dialog");
        dialog.render = Add<Image>("Background", dialog);
        // Black at 80% opacity behind the dialog text.
        dialog.render.color = new Color(0, 0, 0, 0.8f);
        dialog.text = Add<Text>("Text", dialog);

        var popups = Add<PopupController>("Popups");
        popups.background = Add<RawImage>("Background", popups);
        // Starts hidden.
        popups.background.enabled = false;
        // Both target popups get this same icon prefab.
        var targetIcon = Engine.Prefab(new GameObject("TargetIcon"));
        targetIcon.AddComponent<Image>();
        // Setting and Pause share the Setting layout, and Shop with ShopSp1 to ShopSp4 share the
        // Shop layout, differing only by name. The generic Popup calls return the added component,
        // so .gameObject gives the array's element type.
        popups.popups = new[]
        {
            Setting(popups, "Setting"),
            Shop(popups, "Shop", purchaser),
            Popup(popups, "OutOfDiamon"),
            OutOfLive(popups),
            Setting(popups, "Pause"),
            OutOfMove(popups),
            Shop(popups, "ShopSp1", purchaser),
            Shop(popups, "ShopSp2", purchaser),
            Shop(popups, "ShopSp3", purchaser),
            Shop(popups, "ShopSp4", purchaser),
            ThemesChoose(popups),
            Popup<PopupButton>(popups, "Win").gameObject,
            ShowTarget(popups, "ShowNextTarget", targetIcon),
            ShowTarget(popups, "ShowTarget", targetIcon),
            Popup<PopupQuitLevel>(popups, "QuitLevel").gameObject,
            Popup<LevelFail>(popups, "LevelFail").gameObject,
            Popup<PopupRestartLevel>(popups, "RestartLevel").gameObject,
            Popup(popups, "ThemesSpots"),
            LuckyWheel(popups),
            Popup<PopupReceive>(popups, "Receive1").gameObject,
            Popup<PopupReceive>(popups, "Receive2").gameObject,
        };
    }

    static void Home()
    {
        Add<Camera>("Main Camera");
        // Play opens the choose scene of the saved theme, because OpenChooseScene appends
        // Controller.themesName to "MapChoose".
        Add<Button>("Play").onClick.AddListener(Controller.OpenChooseScene);
        var rate = Add<Rate>("Rate");
        rate.RateBtn = Add<Button>("RateButton", rate);
        rate.starTxt = Add<Text>("StarText", rate);
        rate.star1 = Add<Image>("Star1", rate);
        rate.star2 = Add<Image>("Star2", rate);
        rate.star3 = Add<Image>("Star3", rate);
        rate.star4 = Add<Image>("Star4", rate);
        rate.star5 = Add<Image>("Star5", rate);
    }

    /// <summary>
    /// One layout for every theme. The line map comes first so that its path is drawn before the
    /// map controller's Start lays the buttons on it.
    /// </summary>
    static void MapChoose()
    {
        var camera = Add<Camera>("Main Camera");
        var lineMap = Add<LineMap>("LineMap");
        lineMap.halfCount = 18;
        lineMap.countUnit = 100;
        lineMap.positionRoot = new Vector2(0, -4);
        // The path line and its shadow are separate LineRenderers on child objects.
        lineMap.lineRender = Add<LineRenderer>("Line", lineMap);
        lineMap.shadowLineRender = Add<LineRenderer>("Shadow", lineMap);

        var map = Add<MapController>("MapController");
        map.lineMap = lineMap;
        // Range(1, 15) yields 1 to 15, giving Level1 to Level15; the three arrays after it are
        // built from this one, so index i in each refers to the same button.
        map.buttonsCamera = Enumerable.Range(1, 15).Select(i => Add<ButtonOnCamera>("Level" + i)).ToArray();
        map.buttonTfm = map.buttonsCamera.Select(b => b.transform).ToArray();
        // The map's sprite renderer goes on the button object itself, while the number and the
        // stars are children.
        map.renderMaps = map.buttonsCamera.Select(b => b.gameObject.AddComponent<SpriteRenderer>()).ToArray();
        map.txts = map.buttonsCamera.Select(b => Add<TextMesh>("Number", b)).ToArray();
        foreach (var button in map.buttonsCamera)
        {
            button.stars = new[] { Add<SpriteRenderer>("Star1", button), Add<SpriteRenderer>("Star2", button), Add<SpriteRenderer>("Star3", button) };
        }
        map.textDiamond = Add<Text>("Diamond", map);
        map.textLive = Add<Text>("Live", map);
        map.textLiveTime = Add<Text>("LiveTime", map);
        map.openMap = new Sprite("OpenMap");
        map.lockMap = new Sprite("LockMap");
        map.fullStar = new Sprite("FullStar");
        map.blackStar = new Sprite("BlackStar");
        // A plain object whose only content is the Number text below.
        map.numberFreeSpin = new GameObject("FreeSpin");
        map.numberFreeSpin.transform.SetParent(map.transform);
        map.textNumberFreeSpin = Add<Text>("Number", map.numberFreeSpin.transform);
        // The camera's transform is the only entry in this array.
        map.slidersTransform = new[] { camera.transform };
        map.reverse = true;
        map.max = 20;
        // Counts map*.json files in Resources/Maps beside the executable, so twelve such files
        // give 12; GetFiles throws when that folder is missing.
        map.limitMap = (short)Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "Maps"), "map*.json").Length;
    }

    static void Gameplay()
    {
        Add<Camera>("Main Camera");
        var game = Add<GameController>("GameController");
        // Blue, green, purple, red, white, yellow, the same order as serialSpots below.
        game.spriteDotArrows = new[] { new Sprite("ArrowBlue"), new Sprite("ArrowGreen"), new Sprite("ArrowPurple"), new Sprite("ArrowRed"), new Sprite("ArrowWhite"), new Sprite("ArrowYellow") };
        // The prefab's arrow fields point at its own children, so Instantiate remaps them to each
        // copy's children.
        var dotArrow = Engine.Prefab(new GameObject("DotArrow")).AddComponent<DotArrow>();
        dotArrow.renderArrow1 = Add<SpriteRenderer>("Arrow1", dotArrow);
        dotArrow.renderArrow2 = Add<SpriteRenderer>("Arrow2", dotArrow);
        dotArrow.arrow1 = dotArrow.renderArrow1.transform;
        dotArrow.arrow2 = dotArrow.renderArrow2.transform;
        game.dotArrowPrefab = dotArrow.gameObject;
        game.crashPrefab = Crash("Crash");
        game.crashBluePrefab = Crash("CrashBlue");
        game.crashGreenPrefab = Crash("CrashGreen");
        game.crashPurplePrefab = Crash("CrashPurple");
        game.crashRedPrefab = Crash("CrashRed");
        game.crashWhitePrefab = Crash("CrashWhite");
        game.crashYellowPrefab = Crash("CrashYellow");
        // Spots is a child of the game controller object.
        game.spots = Add<Spots>("Spots", game);
        // One spot per colour; Dot.serialSpot indexes this array.
        game.spots.serialSpots = new[] { Spot.blue, Spot.green, Spot.purple, Spot.red, Spot.white, Spot.yellow };
        // 20 moves to start; ExtraMove raises that to 25.
        game.spots.moves = 20;
        // GameController.Awake copies this into the static Cage.force, which works because the
        // whole build finishes before any Awake.
        game.cageForce = 0.02f;
    }

    /// <summary>
    /// An inactive popup that zooms in when opened and tells the popup controller when it has
    /// zoomed out.
    /// </summary>
    static GameObject Popup(PopupController controller, string name)
    {
        var popup = new GameObject(name);
        // Parented first, so the popup's activity also depends on the popup controller's object.
        popup.transform.SetParent(controller.transform);
        var zoom = popup.AddComponent<ZoomAppear>();
        zoom.omegaSpeed = new Vector2(0.3f, 0.3f);
        zoom.decgrease = new Vector2(0.1f, 0.1f);
        zoom.onDisable = new UnityEvent();
        // The lambda captures this popup, so each one reports itself, and it reads
        // PopupController.main only when called.
        zoom.onDisable.AddListener(() => PopupController.main.OnPopupDeactive(popup));
        // Inactive after the build, so the popup's scripts get no Awake until it is first
        // activated.
        popup.SetActive(false);
        return popup;
    }

    static T Popup<T>(PopupController controller, string name) where T : Component
    {
        // The component goes on the popup object beside its ZoomAppear.
        return Popup(controller, name).AddComponent<T>();
    }

    static GameObject Setting(PopupController controller, string name)
    {
        var setting = Popup<PopupSetting>(controller, name);
        setting.sound = Add<Image>("Sound", setting);
        setting.music = Add<Image>("Music", setting);
        setting.spriteSoundOn = new Sprite("SoundOn");
        setting.spriteSoundOff = new Sprite("SoundOff");
        setting.spriteMusicOn = new Sprite("MusicOn");
        setting.spriteMusicOff = new Sprite("MusicOff");
        return setting.gameObject;
    }

    static GameObject Shop(PopupController controller, string name, Purchaser purchaser)
    {
        var shop = Popup<ShopController>(controller, name);
        // Every shop popup shares the one Purchaser on the kept object.
        shop.purchaser = purchaser;
        return shop.gameObject;
    }

    static GameObject OutOfLive(PopupController controller)
    {
        var outOfLife = Popup<PopupOutOfLife>(controller, "OutOfLive");
        outOfLife.timeNextLife = Add<Text>("TimeNextLife", outOfLife);
        return outOfLife.gameObject;
    }

    static GameObject OutOfMove(PopupController controller)
    {
        var outOfMove = Popup<PopupOutOfMove>(controller, "OutOfMove");
        outOfMove.textCountDown = Add<Text>("CountDown", outOfMove);
        return outOfMove.gameObject;
    }

    static GameObject ThemesChoose(PopupController controller)
    {
        var choose = Popup<PopupThemesController>(controller, "ThemesChoose");
        // The EscapeController sits on the popup itself and closes it through
        // PopupController.Escape.
        choose.escape = choose.gameObject.AddComponent<EscapeController>();
        // One dormant prefab per theme, in the themes order, from ThemeBeach to ThemeOcean.
        choose.themesPrefabs = themes.Select(t => Engine.Prefab(new GameObject("Theme" + t))).ToArray();
        return choose.gameObject;
    }

    static GameObject ShowTarget(PopupController controller, string name, GameObject targetIcon)
    {
        var target = Popup<PopupShowTarget>(controller, name);
        target.targetDotPrefab = targetIcon;
        // Cage, Hard1, Hard2, then 3Star; spriteSpots follows the same colour order as Gameplay.
        target.spriteTargets = new[] { new Sprite("TargetCage"), new Sprite("TargetHard1"), new Sprite("TargetHard2"), new Sprite("Target3Star") };
        target.spriteSpots = new[] { new Sprite("SpotBlue"), new Sprite("SpotGreen"), new Sprite("SpotPurple"), new Sprite("SpotRed"), new Sprite("SpotWhite"), new Sprite("SpotYellow") };
        // Add returns the existing RectTransform here rather than adding one.
        target.targetTfm = Add<RectTransform>("Targets", target);
        target.escapePopupShowTarget = target.gameObject.AddComponent<EscapeController>();
        target.textTargetScore = Add<Text>("TargetScore", target);
        target.textSerialMap = Add<Text>("SerialMap", target);
        return target.gameObject;
    }

    static GameObject LuckyWheel(PopupController controller)
    {
        var wheel = Popup<PopupLuckyWheel>(controller, "LuckyWheel");
        wheel.luckyWheel = Add<LuckyWheel>("Wheel", wheel);
        wheel.popupCorver = Add<RawImage>("Cover", wheel);
        wheel.numberReceiver = Add<Text>("Receive", wheel);
        // popupReceive is the Receive text's own object.
        wheel.popupReceive = wheel.numberReceiver.gameObject;
        wheel.imageReceive = Add<Image>("ImageReceive", wheel);
        // Diamond first, then Item1 to Item4.
        wheel.spritesReceiver = new[] { new Sprite("Diamond"), new Sprite("Item1"), new Sprite("Item2"), new Sprite("Item3"), new Sprite("Item4") };
        wheel.textFreeSpin = Add<Text>("FreeSpin", wheel);
        // Index 0 is the FreeSpin text's object, index 1 the VideoSpin button's object.
        wheel.buttonSpin = new[] { wheel.textFreeSpin.gameObject, Add<Button>("VideoSpin", wheel).gameObject };
        return wheel.gameObject;
    }

    static GameObject Crash(string name)
    {
        var crash = Engine.Prefab(new GameObject(name));
        crash.AddComponent<SpriteRenderer>();
        // A prefab like this never runs; its instantiated copies carry both components.
        crash.AddComponent<CheckDestroy>();
        return crash;
    }

    static T Add<T>(string name, Component parent = null) where T : Component
    {
        var go = new GameObject(name);
        // Without a parent the object is a scene root, destroyed on the next scene load unless
        // something marks it kept.
        if (parent)
        {
            go.transform.SetParent(parent.transform);
        }
        // GetComponent comes first because each new object already carries a RectTransform, so
        // Add<RectTransform> gives that one instead of a second.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Sets a private field that the inspector would hold.
    /// </summary>
    static void Serialized(object target, string field, object value)
    {
        // GetField with NonPublic finds private fields declared on the runtime type only, not
        // those private to a base class; a wrong name gives null, and SetValue then throws
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
