/*
 * Keeps one popup current over a shared background and remembers up to four replaced popups to
 * return to. Switching pushes the current popup into the first free stack slot and asks its
 * ZoomAppear to close. When the closing popup comes back through OnPopupDeactive, either the
 * pending popup is shown, or the newest stacked one reopens and the background hides if nothing is
 * left. The ActivePopupX and IsXActive helpers are fixed indexes into the popups array, whose
 * order also drives the PopupName that ShowName returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupController : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scene loads. When all four slots are full, the replaced popup is not
    /// remembered.
    /// </summary>
    static GameObject[] stackPopup = new GameObject[4];
    public GameObject[] popups;
    public RawImage background;
    public static PopupController main;
    /// <summary>
    /// Popup shown or being switched to, or null when none. MapController reads it to block
    /// sliding.
    /// </summary>
    public static GameObject currentActive;
    // Use this for initialization

    private void Awake()
    {
        main = this;
        DontDestroyOnLoad(gameObject);
    }

    public static void ActivePopup(GameObject popup)
    {
        // Asking for the popup that is already current does nothing.
        if (currentActive != popup)
        {
            if (currentActive)
            {
                // The stack fills from index 0 upward, and OnPopupDeactive takes from the highest
                // filled index.
                for (int i = 0; i < stackPopup.Length; i++)
                {
                    if (!stackPopup[i])
                    {
                        stackPopup[i] = currentActive;
                        break;
                    }
                }
                // The new popup is not switched on here. It appears when the old one reaches
                // OnPopupDeactive, because currentActive then points at an inactive object.
                currentActive.GetComponent<ZoomAppear>().Deactive();
            }
            else
            {
                // With no popup open, the new one is shown at once and the background is turned
                // on.
                popup.SetActive(true);
                main.background.enabled = true;
            }
            currentActive = popup;
        }
    }

    public PopupName ShowName(GameObject popup)
    {
        if (!popup)
        {
            return PopupName.none;
        }
        PopupName popupName = PopupName.none;
        foreach (var item in popups)
        {
            // popups[0] maps to the PopupName right after none, popups[1] to the next, and so on.
            popupName = (PopupName)((int)popupName + 1);
            if (item == popup)
            {
                return popupName;
            }
        }
        return PopupName.none;
    }

    public void EscapePopup()
    {
        Escape();
    }

    /// <summary>
    /// Returns the name of the popup being closed, or none. Callers use it to tell whether the key
    /// press was spent.
    /// </summary>
    public static PopupName Escape()
    {
        if (currentActive)
        {            
            currentActive.GetComponent<ZoomAppear>().Deactive();            
            return main.ShowName(currentActive);
        }
        else
        {
            return PopupName.none;
        }
    }

    /// <summary>
    /// Forgets every remembered popup, so closing the current one leaves nothing to return to.
    /// </summary>
    public static void ClearStack()
    {
        for (int i = 0; i < stackPopup.Length; i++)
        {
            stackPopup[i] = null;
        }
    }

    public void OnPopupDeactive(GameObject popup)
    {
        // event zoom deactive call
        if (currentActive.activeInHierarchy)
        {
            currentActive = null;
            for (int i = stackPopup.Length - 1; i >= 0; i--)// di nguoc
            {
                if (stackPopup[i])
                {
                    ActivePopup(stackPopup[i]);
                    stackPopup[i] = null;
                    break;
                }
            }
            if (!currentActive)
            {
                background.enabled = false;
            }
        }
        else
        {
            currentActive.SetActive(true);
        }
        popup.SetActive(false);
    }

    //hien ra popup loading
    public static void ActiveLoading()
    {

    }

    //an popup loading
    public static void DeactiveLoading()
    {

    }

    public static void ActivePopupSetting()
    {
        ActivePopup(main.popups[0]);
    }

    public static void ActivePopupShop()
    {
        ActivePopup(main.popups[1]);
    }

    public static void ActivePopupOutOfDiamond()
    {
        ActivePopup(main.popups[2]);
    }

    public static void ActivePopupOutOfLive()
    {
        ActivePopup(main.popups[3]);
    }

    public static void ActivePopupPause()
    {
        ActivePopup(main.popups[4]);
    }

    /// <summary>
    /// True only when the pause popup is the current one.
    /// </summary>
    public static bool IsPopupPauseActive()
    {
        if (currentActive && main.popups[4] == currentActive)
        {
            return true;
        }
        return false;
    }

    public static void ActivePopupOutOfMove()
    {
        ActivePopup(main.popups[5]);
    }

    public static bool IsPopupOutOfMoveActive()
    {
        if (currentActive && main.popups[5] == currentActive)
        {
            return true;
        }
        return false;
    }

    public static void ActivePopupShopSp1()
    {
        ActivePopup(main.popups[6]);
    }

    public static void ActivePopupShopSp2()
    {
        ActivePopup(main.popups[7]);
    }

    public static void ActivePopupShopSp3()
    {
        ActivePopup(main.popups[8]);
    }

    public static void ActivePopupShopSp4()
    {
        ActivePopup(main.popups[9]);
    }

    public static void ActivePopupThemesChoose()
    {
        ActivePopup(main.popups[10]);
    }

    public static void ActivePopupWin()
    {
        ActivePopup(main.popups[11]);
    }

    public static void ActivePopupShowNextTarget()
    {
        ActivePopup(main.popups[12]);
    }

    public static bool IsPopupShowNextTargetActive()
    {
        if (currentActive && main.popups[12] == currentActive)
        {
            return true;
        }
        return false;

    }

    public static void ActivePopupShowTarget()
    {
        ActivePopup(main.popups[13]);
    }

    public static void ActivePopupQuitLevel()
    {
        ActivePopup(main.popups[14]);
    }

    public static bool IsPopupQuitLevelActive()
    {
        if (currentActive && main.popups[14] == currentActive)
        {
            return true;
        }
        return false;
    }

    public static void ActivePopupLevelFail()
    {
        ActivePopup(main.popups[15]);
    }

    public static bool IsPopupLevelFailActive()
    {
        if (currentActive && main.popups[15] == currentActive)
        {
            return true;
        }
        return false;
    }

    public static void ActivePopupRestartLevel()
    {
        ActivePopup(main.popups[16]);
    }

    public static void ActivePopupThemesSpots()
    {
        ActivePopup(main.popups[17]);
    }

    public static void ActivePopupLuckyWheel()
    {
        ActivePopup(main.popups[18]);
    }

    public static void ActivePopupReceive1()
    {
        ActivePopup(main.popups[19]);
    }

    public static void ActivePopupReceive2()
    {
        ActivePopup(main.popups[20]);
    }

}
