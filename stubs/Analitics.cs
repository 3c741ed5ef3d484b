// Stand-in for the game's wrapper of an analytics service that can't be had here: it logs each event.
using UnityEngine;

public static class Analitics
{
    public static void SendEvent(string eventName)
    {
        Debug.Log("Analytics event: " + eventName);
    }
}
