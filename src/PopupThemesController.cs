/*
 * Handles the theme-picker buttons. Picking a theme other than the current one stores its name in
 * Controller.themesName and in PlayerPrefs under "Themes", opens the choose scene, spawns that
 * theme's prefab and closes the picker through the EscapeController. Picking the active theme does
 * nothing. The object persists across scene loads.
 */
using UnityEngine;

public class PopupThemesController : MonoBehaviour
{
    public MapController mapController;
    public EscapeController escape;
    public GameObject[] themesPrefabs;


    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// themesPrefabs indexes 0 to 5 follow the order Beach, Candy, Farm, Galaxy, Garden, Ocean, so
    /// the inspector array must keep that order.
    /// </summary>
    public void Beach()
    {
        // The name check stops the scene reload and a second prefab when the current theme is
        // picked again.
        if (Controller.themesName != "Beach")
        {
            Controller.themesName = "Beach";
            PlayerPrefs.SetString("Themes", Controller.themesName);
            Controller.OpenChooseScene();
            Instantiate(themesPrefabs[0]);
            escape.Escape();
        }
    }

    public void Candy()
    {
        if (Controller.themesName != "Candy")
        {
            Controller.themesName = "Candy";
            PlayerPrefs.SetString("Themes", Controller.themesName);
            Controller.OpenChooseScene();
            Instantiate(themesPrefabs[1]);
            escape.Escape();
        }
    }

    public void Farm()
    {
        if (Controller.themesName != "Farm")
        {
            Controller.themesName = "Farm";
            PlayerPrefs.SetString("Themes", Controller.themesName);
            Controller.OpenChooseScene();
            Instantiate(themesPrefabs[2]);
            escape.Escape();
        }
    }

    public void Galaxy()
    {
        if (Controller.themesName != "Galaxy")
        {
            Controller.themesName = "Galaxy";
            PlayerPrefs.SetString("Themes", Controller.themesName);
            Controller.OpenChooseScene();
            Instantiate(themesPrefabs[3]);
            escape.Escape();
        }
    }

    public void Garden()
    {
        if (Controller.themesName != "Garden")
        {
            Controller.themesName = "Garden";
            PlayerPrefs.SetString("Themes", Controller.themesName);
            Controller.OpenChooseScene();
            Instantiate(themesPrefabs[4]);
            escape.Escape();
        }
    }

    public void Ocean()
    {
        if (Controller.themesName != "Ocean")
        {
            Controller.themesName = "Ocean";
            PlayerPrefs.SetString("Themes", Controller.themesName);
            Controller.OpenChooseScene();
            Instantiate(themesPrefabs[5]);
            escape.Escape();
        }
    }

    /// <summary>
    /// Closes the picker through the EscapeController without changing the theme.
    /// </summary>
    public void Cancel()
    {
        escape.Escape();
    }

    void Escape()
    {
        Destroy(gameObject);
    }

}
