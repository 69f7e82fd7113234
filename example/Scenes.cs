/*
 * Registers one builder per scene name, and each builder creates that scene's objects and links
 * them. Common gives every scene its camera, menu manager, looping music and ad manager; MainMenu
 * adds buttons and the logo, and Round adds the play field, the pause and game-over canvases and
 * the chosen game's manager. AddComponent on an active object sends Awake at once, while Start
 * waits for the next frame, so a field assigned after AddComponent is missed by Awake but seen by
 * Start.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of the MainMenu, ColorTap and ComboTrick scenes: the objects that the scripts
/// look up, with the components they get and the fields a Unity scene would set. Objects are made
/// in the order their Awake and Start need.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.builders["MainMenu"] = MainMenu;
        SceneManager.builders["ColorTap"] = () => Round(true);
        SceneManager.builders["ComboTrick"] = () => Round(false);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        // Parented before SetActive so activeInHierarchy follows the parent; the object has no
        // behaviours yet, so nothing wakes here.
        gameObject.transform.SetParent(parent?.transform);
        gameObject.SetActive(active);
        return gameObject;
    }

    static GameObject Label(string name, string text, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var gameObject = Make(name, parent, active, tag);
        gameObject.AddComponent<Text>().text = text;
        return gameObject;
    }

    // Sets a serialized field, private ones included.
    static void Set(object target, string field, object value)
    {
        // GetField searches the target's runtime type; for a name it lacks it gives null, and
        // SetValue then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    static MenuManager Common()
    {
        var camera = Make("Main Camera").AddComponent<Camera>();
        // The Camera maps viewport and screen points to these pixels, so they fix the world's
        // extent: viewport (0.5, 0.5) becomes (540, 960).
        camera.pixelWidth = 1080;
        camera.pixelHeight = 1920;
        var menu = Make("MenuManager").AddComponent<MenuManager>();
        menu.LoadingSceneGO = Label("LoadingScreen", "Loading...", active: false);
        var audioManager = Make("AudioManager", tag: "AudioManagerTag");
        audioManager.AddComponent<AudioManager>();
        var music = audioManager.AddComponent<AudioSource>();
        music.clip = Resources.Load<AudioClip>("music");
        music.loop = true;
        music.Play();
        Make("AdMobManager").AddComponent<AdMobManager>();
        return menu;
    }

    static void MainMenu()
    {
        var menu = Common();
        menu.MainCanvasGO = Make("MainCanvas");
        Label("ColorTapButton", "Color Tap", menu.MainCanvasGO);
        Label("ComboTrickButton", "Combo Trick", menu.MainCanvasGO);
        Label("QuitButton", "Quit", menu.MainCanvasGO);
        Make("MainMenuManager").AddComponent<MainMenuManager>();
        var logo = Make("Logo", tag: "LogoTag");
        logo.AddComponent<Image>();
        // The Animator's Start calls OnStateEnter on each behaviour of its controller, so
        // LogoMusic runs on the menu's first frame.
        var controller = new RuntimeAnimatorController();
        controller.behaviours.Add(new LogoMusic());
        logo.AddComponent<Animator>().runtimeAnimatorController = controller;
    }

    static void Round(bool colorTap)
    {
        var menu = Common();
        Make("TimeManager").AddComponent<TimeManager>();
        Make("GameBackgroundGradient").AddComponent<SpriteRenderer>();
        var score = Label("Score", "0", tag: "ScoreTag");
        score.AddComponent<GameScore>();
        Label("BestScore", "0", tag: "BestScoreTag").AddComponent<GameScore>();

        menu.PauseCanvasGO = Make("PauseCanvas", active: false);
        var pause = Make("PauseManager").AddComponent<PauseManager>();
        Set(pause, "PauseIconGO", Label("PauseIcon", "||"));
        Set(pause, "PauseCanvasGO", menu.PauseCanvasGO);
        Set(pause, "ScoreTextGO", Label("PauseScore", "", menu.PauseCanvasGO));
        Set(pause, "ScoreUITextGO", score);

        Make("ScreenCanvas", tag: "ScreenCanvasTag");
        // Kept outside the scene, so no Find or message reaches it; each Instantiate of it makes
        // an active copy in the scene with these components.
        var shape = GameObject.CreatePrefab("Shape");
        shape.tag = "ShapeTag";
        shape.AddComponent<SpriteRenderer>();
        shape.AddComponent<CircleCollider2D>();
        shape.AddComponent<Rigidbody2D>();
        shape.AddComponent<AudioSource>();
        shape.AddComponent<ShapeEffect>();
        // ShapeGO is set after AddComponent, so it is null during ShapeManager's Awake and set by
        // its Start.
        Make("ShapeManager", tag: "ShapeManagerTag").AddComponent<ShapeManager>().ShapeGO = shape;

        menu.GameOverCanvasGO = Make("GameOverCanvas", active: false);
        // Inside the inactive canvas this Animator is neither woken nor started, so its
        // controller's behaviours wait until the canvas is shown.
        Make("Background", menu.GameOverCanvasGO).AddComponent<Animator>().runtimeAnimatorController =
            Resources.Load<RuntimeAnimatorController>("gameover_panel");
        // These two labels stay hidden even when the canvas is shown, until they are activated
        // themselves.
        var scoreZone = Label("ScoreZone", "Score", menu.GameOverCanvasGO, false);
        var newBestScoreZone = Label("NewBestScoreZone", "New best score!", menu.GameOverCanvasGO, false);
        var gameOverScore = Label("GameOverScore", "", menu.GameOverCanvasGO);

        MonoBehaviour manager;
        if (colorTap)
        {
            var indicator = Make("ColorTapIndicator", tag: "ColorIndicatorTag");
            // The indicator's own Image takes the colour; the timer bar is a separate Image on a
            // child, the only one ColorTapIndicator gets through TimerImage.
            indicator.AddComponent<Image>();
            var timer = Make("TimerBar", indicator);
            indicator.AddComponent<ColorTapIndicator>().TimerImage = timer.AddComponent<Image>();
            manager = Make("ColorTapManager", tag: "ColorTapManagerTag").AddComponent<ColorTapManager>();
        }
        else
        {
            manager = Make("ComboTrickManager", tag: "ComboTrickManagerTag").AddComponent<ComboTrickManager>();
        }
        // Both game managers take the same four field names, so one set of calls serves either.
        Set(manager, "GameOverCanvasGO", menu.GameOverCanvasGO);
        Set(manager, "ScoreZoneGO", scoreZone);
        Set(manager, "NewBestScoreZoneGO", newBestScoreZone);
        Set(manager, "ScoreGO", gameOverScore);
        Make("TouchManager").AddComponent<TouchManager>();

        if (colorTap)
        {
            var infoCanvas = Make("InfoCanvas");
            Label("InfoText", "Tap the shapes of the indicator's colour.", infoCanvas);
            Set(Make("ColorTapInfoManager").AddComponent<ColorTapInfoManager>(), "InfoCanvasGO", infoCanvas);
        }
    }
}
