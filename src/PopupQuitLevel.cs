/*
 * Quit button that empties the popup stack, closes the current popup and loads the map-choose
 * scene for the current theme.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupQuitLevel : MonoBehaviour
{
    public void QuitLevel()
    {
        PopupController.ClearStack();
        PopupController.Escape();
        SceneManager.LoadScene("MapChoose" + Controller.themesName);
    }
}
