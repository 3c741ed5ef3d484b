using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh, as the example does: the engine cleared, the start registered,
/// Loading run through to Home. No test may leave an exception in the log.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Engine.Reset();
        PopupLuckyWheel.popupReceiverActive = false;
        MapController.main = null;
        Scenes.Register();
        Load("Loading");
        Engine.StepSeconds(0.1f);
    }

    public void Dispose()
    {
        Assert.DoesNotContain(Engine.log, line => line.Contains("Exception"));
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step(2);
    }

    /// <summary>
    /// A tap on a level button of the map, as the engine sends it.
    /// </summary>
    protected static void TapLevel(int button)
    {
        MapController.main.buttonsCamera[button].gameObject.SendMessage("OnMouseUpAsButton");
        Engine.StepSeconds(0.5f);
    }

    /// <summary>
    /// A popup by its PopupName, matched on the object's name.
    /// </summary>
    protected static GameObject Popup(PopupName name)
    {
        return Array.Find(PopupController.main.popups, p => string.Equals(p.name, name.ToString(), StringComparison.OrdinalIgnoreCase));
    }

    protected static T Open<T>(PopupName name, Action open)
    {
        open();
        Engine.StepSeconds(0.5f);
        Assert.True(Popup(name).activeSelf);
        return Popup(name).GetComponent<T>();
    }

    protected static bool Logged(string text)
    {
        return Engine.log.Any(line => line.Contains(text));
    }

    /// <summary>
    /// A second start: the saved state read by a new DataController.
    /// </summary>
    protected static DataController Restarted()
    {
        UnityEngine.Object.Destroy(DataController.main);
        Engine.Step();
        new GameObject("Data").AddComponent<DataController>().unitTime = 600;
        return DataController.main;
    }

    /// <summary>
    /// Steps frames until the reward video that was asked for has been watched.
    /// </summary>
    protected static void WatchVideo()
    {
        Engine.Step(3);
    }
}
