/*
 * Builds the main menu, then turns each input line into one action. A press calls a manager method
 * on the first active object of that type, tap queues a touch and runs one frame, wait runs
 * frames, and look prints what is visible. Presses run no frame, so effects that need Start,
 * Update or a coroutine show only after a later tap or wait.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host: opens the main menu, then reads one command a line until the input ends or the game quits.
const float Frame = 1f / 60f;
Scenes.Register();
SceneManager.LoadSceneAsync("MainMenu");
// One frame runs here so the requested scene is loaded and its behaviours have started before the
// first command.
PlayerLoop.RunFrame(Frame);

string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    // Runs of spaces give no empty words, so an empty line has no words and falls to the default
    // case.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (words.Length == 0 ? "" : words[0])
    {
        case "colortap": Press<MenuManager>(menu => menu.LoadColorTapScene()); break;
        case "combotrick": Press<MenuManager>(menu => menu.LoadComboTrickScene()); break;
        case "menu": Press<MenuManager>(menu => menu.LoadMainMenuScene()); break;
        case "quit": Press<MenuManager>(menu => menu.QuitApplication()); break;
        case "pause": Press<PauseManager>(pause => pause.PauseTheGame()); break;
        case "resume": Press<PauseManager>(pause => pause.ResumeTheGame()); break;
        case "ok": Press<ColorTapInfoManager>(info => info.HideOnly()); break;
        case "hide": Press<ColorTapInfoManager>(info => info.HideForEver()); break;
        // Both coordinates are screen pixels; a tap with a missing or unparsable number matches no
        // case and is reported as unknown.
        case "tap" when words.Length == 3 && float.TryParse(words[1], CultureInfo.InvariantCulture, out float x)
            && float.TryParse(words[2], CultureInfo.InvariantCulture, out float y):
            Input.AddTouch(new Vector2(x, y));
            PlayerLoop.RunFrame(Frame);
            break;
        case "wait" when words.Length == 2 && float.TryParse(words[1], CultureInfo.InvariantCulture, out float seconds):
            // The frame count is seconds times 60, rounded: wait 0.5 runs 30 frames, and wait
            // 0.005 runs none.
            for (int frame = 0; frame < Math.Round(seconds / Frame); frame++)
            {
                PlayerLoop.RunFrame(Frame);
            }
            break;
        case "look": Look(); break;
        default: Console.WriteLine("unknown command: " + line); break;
    }
}

// A button calls its method on the scene's object, when the scene has one.
static void Press<T>(Action<T> button) where T : UnityEngine.Object
{
    // FindObjectOfType sees only objects active in the hierarchy, so a manager under a hidden
    // canvas counts as missing.
    T target = UnityEngine.Object.FindObjectOfType<T>();
    if (target == null)
    {
        Console.WriteLine("no such button in " + SceneManager.loadedScene);
        return;
    }
    button(target);
}

// What the screen shows: each active object's text, image, or visible sprite.
static void Look()
{
    Console.WriteLine("scene " + SceneManager.loadedScene);
    foreach (var component in UnityEngine.Object.FindObjectsOfType<Component>())
    {
        string shows = component switch
        {
            Text text => $"text \"{text.text}\"",
            Image image => $"image {image.color} fill {image.fillAmount:0.00}",
            SpriteRenderer sprite when sprite.enabled => $"sprite {sprite.sprite?.name ?? "none"} {sprite.color}"
                + $" at {sprite.transform.position.x:0} {sprite.transform.position.y:0} scale {sprite.transform.localScale.x:0.00}",
            _ => null
        };
        if (shows != null)
        {
            Console.WriteLine($"  {component.gameObject.name}: {shows}");
        }
    }
}
