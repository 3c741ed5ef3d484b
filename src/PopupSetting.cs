/*
 * Settings popup that stores the sound and music on/off state in PlayerPrefs. OnEnable matches
 * both icons to the stored state. Each switch method flips its key, swaps the icon and tells
 * Controller.main when one exists. The static CheckSound and CheckMusic read the same keys, so
 * other code can ask for the state without this popup. The remaining buttons open the quit or
 * restart popups, or close this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupSetting : MonoBehaviour
{
    public Image sound;

    public Image music;

    public Sprite spriteMusicOn;

    public Sprite spriteMusicOff;

    public Sprite spriteSoundOn;

    public Sprite spriteSoundOff;

    void OnEnable()
    {
        if (CheckSound())
        {
            sound.sprite = spriteSoundOn;
        }
        else
        {
            sound.sprite = spriteSoundOff;
        }
        if (CheckMusic())
        {
            music.sprite = spriteMusicOn;
        }
        else
        {
            music.sprite = spriteMusicOff;
        }
        music.SetNativeSize();
    }

    public void SwitchSound()
    {
        if (PlayerPrefs.HasKey("SoundOff"))
        {
            PlayerPrefs.DeleteKey("SoundOff");
            sound.sprite = spriteSoundOn;
            // Controller.main can be absent, so the sound and music switches are guarded.
            if (Controller.main)
            {
                Controller.main.SwitchSound(true);
            }
        }
        else
        {
            // An empty string is enough because only whether the key exists is ever checked.
            PlayerPrefs.SetString("SoundOff", string.Empty);
            sound.sprite = spriteSoundOff;
            if (Controller.main)
            {
                Controller.main.SwitchSound(false);
            }
        }
    }

    public void SwitchMusic()
    {
        if (PlayerPrefs.HasKey("MusicOff"))
        {
            PlayerPrefs.DeleteKey("MusicOff");
            music.sprite = spriteMusicOn;
            if (Controller.main)
            {
                Controller.main.SwitchMusic(true);
            }
        }
        else
        {
            PlayerPrefs.SetString("MusicOff", string.Empty);
            music.sprite = spriteMusicOff;
            if (Controller.main)
            {
                Controller.main.SwitchMusic(false);
                // Turning music off makes a second call, TurnOffMusic, on top of
                // SwitchMusic(false).
                Controller.main.TurnOffMusic();
            }
        }
        music.SetNativeSize();
    }

    public void GotoMap()
    {
        PopupController.ActivePopupQuitLevel();
    }

    /// <summary>
    /// Returns true, meaning sound is on, unless the SoundOff key exists.
    /// </summary>
    public static bool CheckSound()
    {
        if (PlayerPrefs.HasKey("SoundOff"))
        {
            return false;
        }
        return true;
    }

    public static bool CheckMusic()
    {
        if (PlayerPrefs.HasKey("MusicOff"))
        {
            return false;
        }
        return true;
    }

    public void Reload()
    {
        PopupController.ActivePopupRestartLevel();
    }

    public void Resume()
    {
        PopupController.Escape();
    }
}
