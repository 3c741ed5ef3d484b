/*
 * Retry reloads the current map and, after a two-second target preview, the Gameplay scene when
 * lives remain; otherwise it opens the out-of-lives popup. Escape returns to the theme's
 * map-selection scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LevelFail : MonoBehaviour
{
    public void Retry()
    {
        if (DataController.main.live > 0)
        {
            GameObjectBundle.map = Map.GetMap("Maps/map" + MapController.serialMap);

            // The coroutine runs on GameController.main, not on this popup.
            GameController.main.StartCoroutine(WaitToShowTarget());
        }
        else
        {
            PopupController.ActivePopupOutOfLive();
        }
    }

    IEnumerator WaitToShowTarget()
    {
        PopupController.ActivePopupShowNextTarget();
        PopupController.ClearStack();

        yield return new WaitForSeconds(2f);

        SceneManager.LoadScene("Gameplay");
        PopupController.Escape();
    }

	public void Escape()
	{
		SceneManager.LoadScene ("MapChoose" + Controller.themesName);
        
	}
}
