using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: the engine cleared, the start registered, and Loading run
/// through to Home, as the example does.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
        Load("Loading");
        Engine.StepSeconds(0.1f);
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step(2);
    }

    /// <summary>
    /// Opens the level map in the saved theme and taps a level's button.
    /// </summary>
    protected static void TapLevel(int button)
    {
        MapController.main.buttonsCamera[button].gameObject.SendMessage("OnMouseUpAsButton");
        Engine.StepSeconds(0.5f);
    }

    protected static GameObject Popup(PopupName name)
    {
        return PopupController.main.popups[(int)name - 1];
    }

    protected static bool Logged(string text)
    {
        return Engine.log.Any(line => line.Contains(text));
    }
}
