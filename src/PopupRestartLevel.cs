/*
 * Restart popup that replays the current map if the player has a life left, or if one diamond is
 * spent and turned into a life. The active flag is reset in OnEnable, so only the first button
 * press of a showing counts. Both paths reload the map into GameObjectBundle and run
 * WaitToShowTarget on GameController, so the coroutine outlives this popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class PopupRestartLevel : MonoBehaviour
{
    bool active;

    #region button

    public void OnEnable()
    {
        active = true;
    }

    public void UserLife()
    {
        if (active)
        {
            active = false;
            if (DataController.main.live > 0)
            {
                GameObjectBundle.map = Map.GetMap("Maps/map" + MapController.serialMap);
                GameController.main.StartCoroutine(WaitToShowTarget());
            }
            else
            {
                PopupController.ActivePopupOutOfLive();
            }
        }
    }

    public void UserDiamond()
    {
        if (active)
        {
            active = false;
            // If the diamond spend fails, nothing happens and active stays false until the popup
            // is enabled again.
            if (DataController.main.UpdateDiamond(-1))
            {
                DataController.main.Add1Live();
                GameObjectBundle.map = Map.GetMap("Maps/map" + MapController.serialMap);
                GameController.main.StartCoroutine(WaitToShowTarget());
            }
        }
    }

    private IEnumerator WaitToShowTarget()
    {
        PopupController.ActivePopupShowNextTarget();
        PopupController.ClearStack();
        yield return new WaitForSeconds(2F);
        SceneManager.LoadScene("Gameplay");
        PopupController.Escape();
    }
    #endregion
}
