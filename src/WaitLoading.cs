using System.Collections;
using UnityEngine;

/// <summary>
/// Waiting overlay shown while a rewarded video loads; only one instance is kept, and any extra
/// copy destroys itself in Awake.
/// </summary>
public class WaitLoading : TextLoading
{
    public static WaitLoading main;

    public static Event todo;

    void Awake()
    {
        if (main)
        {
            Destroy(gameObject);
        }
        else
        {
            main = this;
        }
    }

    public static void Destroy()
    {
        if (main)
        {
            if (todo != null)
            {
                todo();
                todo = null;
            }
            Destroy(main.gameObject);
        }
    }

    public static bool Cancel()
    {
        if (main)
        {
            main.gameObject.SetActive(false);
            Destroy(main.gameObject);
            return true;
        }
        return false;
    }

    public static void Escape()
    {
        Cancel();
    }

    /// <summary>
    /// Polls once a second with no time limit until a video is ready, then runs the callback and
    /// closes the overlay.
    /// </summary>
    public IEnumerator WaitToReShow(Event todo)
    {
        while (!Ads.main.IsRewardVideoReady())
        {
            yield return new WaitForSeconds(1);
        }
        if (todo != null)
        {
            todo();
        }
        Destroy();
    }

    public static void ReshowRewardVideo(Event todo)
    {
        // The overlay is created first so that main is set when the coroutine is started on it.
        Controller.LoadingCanvas(null);
        if (main)
        {
            main.StartCoroutine(main.WaitToReShow(todo));
        }
    }
}
