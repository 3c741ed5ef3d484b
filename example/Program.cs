using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: registers the start with the engine stand-in, loads the first scene, and steps
/// the engine for the seconds given (3 by default).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 3;
        Scenes.Register();
        SceneManager.LoadScene("Loading");
        Engine.StepSeconds(seconds);
    }
}
