using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Music, sounds, scene changes and the waiting overlay; one copy is kept across scenes.
/// </summary>
public class Controller : MonoBehaviour
{
    public static Controller main;

    /// <summary>
    /// The map's theme: Beach, Candy, Farm, Galaxy, Garden or Ocean.
    /// </summary>
    public static string themesName = "Beach";

    public AudioSource music;
    public AudioSource sound;

    /// <summary>
    /// Music by index; the map plays index 1.
    /// </summary>
    public AudioClip[] musics;
    public AudioClip soundButton;
    public AudioClip soundRainbowSpot;
    public AudioClip soundPrizeReceive;

    /// <summary>
    /// Waiting overlay: a WaitLoading with its Text.
    /// </summary>
    public GameObject loadingCanvasPrefab;

    void Awake()
    {
        if (main)
        {
            Destroy(gameObject);
            return;
        }
        main = this;
        DontDestroyOnLoad(gameObject);
        themesName = PlayerPrefs.GetString("Themes", "Beach");
    }

    public void PlayMusic(int index)
    {
        music.clip = musics[index];
        if (PopupSetting.CheckMusic())
        {
            music.Play();
        }
    }

    public void SwitchMusic(bool on)
    {
        if (on)
        {
            music.Play();
        }
        else
        {
            TurnOffMusic();
        }
    }

    public void TurnOffMusic()
    {
        music.Stop();
    }

    public void SwitchSound(bool on)
    {
        if (!on)
        {
            sound.Stop();
        }
    }

    public void SoundButton()
    {
        PlaySound(soundButton);
    }

    public void SoundRainbowSpot()
    {
        PlaySound(soundRainbowSpot);
    }

    public void SoundPrizeReceive()
    {
        PlaySound(soundPrizeReceive);
    }

    void PlaySound(AudioClip clip)
    {
        if (PopupSetting.CheckSound())
        {
            sound.clip = clip;
            sound.Play();
        }
    }

    public static void OpenChooseScene()
    {
        SceneManager.LoadScene("MapChoose" + themesName);
    }

    public static void OpenGamePlayScene()
    {
        SceneManager.LoadScene("Gameplay");
    }

    /// <summary>
    /// Shows the waiting overlay; todo runs when WaitLoading.Destroy closes it.
    /// </summary>
    public static void LoadingCanvas(Event todo)
    {
        Instantiate(main.loadingCanvasPrefab);
        WaitLoading.todo = todo;
    }

    /// <summary>
    /// Shows a reward video with this reward or, when none is ready, the waiting overlay that
    /// retries it.
    /// </summary>
    public static void ShowRewardVideo(EventAds reward)
    {
        if (!Ads.main.ShowRewardBasedVideo(reward))
        {
            WaitLoading.ReshowRewardVideo(() => ShowRewardVideo(reward));
        }
    }
}
