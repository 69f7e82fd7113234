using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: its scenes, frames of 1/60 s, touches and button methods.
/// </summary>
public abstract class Play
{
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        Console.SetOut(output);
    }

    // The sounds and ads asked for so far.
    protected string Output => output.ToString();

    protected static void Load(string scene)
    {
        SceneManager.LoadSceneAsync(scene);
        Wait(0.1f);
    }

    protected static void LoadColorTap()
    {
        PlayerPrefs.SetInt("WantsToHideColorTapInfoPanel", 1);
        Load("ColorTap");
    }

    protected static void Wait(float seconds)
    {
        for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
        {
            PlayerLoop.RunFrame(1f / 60f);
        }
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static GameObject[] Shapes => GameObject.FindGameObjectsWithTag("ShapeTag");

    // The round's target, as the lower-case name part that its shapes carry.
    protected static string Target<T>(string field) where T : UnityEngine.Object =>
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Find<T>()).ToString().ToLower();

    protected static bool IsColorTarget(GameObject shape) => shape.name.StartsWith(Target<ColorTapManager>("CurrentColor"));

    // Waits up to 5 s (a round may hold no wanted shape until one ends) for a shape that is
    // wanted and that a touch at its centre reaches first, then taps it.
    protected static GameObject Tap(Func<GameObject, bool> wanted)
    {
        for (int frame = 0; frame < 300; frame++)
        {
            var shape = Shapes.FirstOrDefault(s => wanted(s) && Physics2D.OverlapCircle(s.transform.position, 0.1f)?.gameObject == s);
            if (shape != null)
            {
                Input.AddTouch(shape.transform.position);
                Wait(1f / 60f);
                return shape;
            }
            Wait(1f / 60f);
        }
        throw new InvalidOperationException("no shape to tap");
    }
}
