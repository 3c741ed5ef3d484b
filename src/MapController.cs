/*
 * Runs the level-select map. A scrolling Slider carries a set of reused buttons along lineMap's
 * path, and UpdatePositionButton relabels them with level numbers, lock state and stars from
 * DataController.mapInfo. Start wires the buttons, restores the saved scroll and lays them out,
 * while Update feeds input to the inherited slider unless a popup is open. Tapping a button loads
 * that level's map and opens the target popup if a life is left; otherwise it offers lives, and
 * gaining one by video or purchase retries the pending level. A coroutine refreshes the life and
 * free-spin labels every 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapController : Slider
{

    public static MapController main;
    public static MapController current;
    /// <summary>
    /// Level picked by the last tap. Being static, it keeps its value after this scene's objects
    /// are gone.
    /// </summary>
    public static int serialMap = 6;
    public TextMesh[] txts;
    public SpriteRenderer[] renderMaps;
    public Transform[] buttonTfm;
    public ButtonOnCamera[] buttonsCamera;
    public Text textDiamond;
    public Text textLive;
    public Text textLiveTime;
    public Text textLiveTimeOfPopup;
    public Image[] images;
    public RawImage[] rImages;
    public LineMap lineMap;
    public Slider slider;
    /// <summary>
    /// Highest level that gets a place on the path. Buttons whose level lies beyond it are parked
    /// at (100, 0).
    /// </summary>
    public short limitMap;
    public Sprite openMap;
    public Sprite lockMap;
    public Sprite fullStar;
    public Sprite blackStar;

    public GameObject numberFreeSpin;
    public Text textNumberFreeSpin;
    GameObject[] piecesBackground;
    int indexLast, countRandom;
    bool isLeft;
    Vector2 position;
    /// <summary>
    /// Level currently shown by each button, rewritten by UpdatePositionButton. The tap handlers
    /// read their own slot, so a button loads whatever level it shows at that moment.
    /// </summary>
    int[] mapNumber = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };
    /// <summary>
    /// Number of path points between neighbouring buttons, used as a step through
    /// lineMap.positionsLine.
    /// </summary>
    int unitDistanceMap = 22;
    /// <summary>
    /// Set on every accepted tap. RewardLive or a successful Buy5Lives then loads serialMap once
    /// more and clears the flag.
    /// </summary>
    bool openPopupShowTarget;

    // Use this for initialization
    void Start()
    {
        main = this;

        Controller.main.PlayMusic(1);
        int k = 0;

        DataController.main.SaveLive();
        SetSlide();

        current = this;
        // Initial layout puts the buttons 22 path points apart from the path start, numbers them 1
        // upward and resets star colours to opaque white. buttonsCamera and txts must be at least
        // as long as buttonTfm. UpdatePositionButton then overrides positions, labels and stars.
        for (int i = 0; i < buttonTfm.Length; i++)
        {
            foreach (var item in buttonsCamera[i].stars)
            {
                item.color = Vector4.one;
            }
            buttonTfm[i].localPosition = lineMap.positionsLine[k];
            k += unitDistanceMap;
            txts[i].text = mapNumber[i].ToString();
        }

        // Exactly fifteen buttons are wired here, matching the fifteen entries of mapNumber.
        buttonsCamera[0].onClick = Number1;
        buttonsCamera[1].onClick = Number2;
        buttonsCamera[2].onClick = Number3;
        buttonsCamera[3].onClick = Number4;
        buttonsCamera[4].onClick = Number5;
        buttonsCamera[5].onClick = Number6;
        buttonsCamera[6].onClick = Number7;
        buttonsCamera[7].onClick = Number8;
        buttonsCamera[8].onClick = Number9;
        buttonsCamera[9].onClick = Number10;
        buttonsCamera[10].onClick = Number11;
        buttonsCamera[11].onClick = Number12;
        buttonsCamera[12].onClick = Number13;
        buttonsCamera[13].onClick = Number14;
        buttonsCamera[14].onClick = Number15;

        // The scroll is restored before the buttons are laid out because UpdatePositionButton
        // reads lineMap.currentCountUnit. SavePosition stores that value, and SetPositionFromSave
        // hands it back to lineMap.MoveUp.
        SetPositionFromSave();
        UpdatePositionButton();

        if (DataController.main)
        {
            textDiamond.text = StringNumber.ShowNumber(DataController.main.diamond, 999);
            // The label is filled once here and then kept current through changeTxtEvent.
            // OnDisable removes the handler.
            DataController.main.changeTxtEvent += UpdateTxtDiamond;
        }

        StartCoroutine(UpdateLiveTime());
    }

    private void OnDisable()
    {
        // Unsubscribing stops the shared DataController from calling UpdateTxtDiamond on a map
        // that is disabled or being destroyed.
        DataController.main.changeTxtEvent -= UpdateTxtDiamond;
    }

    // Update is called once per frame
    void Update()
    {
        // Sliding, and with it every tap handler, is blocked while any popup is current.
        enableSlide = !PopupController.currentActive;
        CallUpdate();

        // Escape goes Home only if nothing else used the key. The checks run in order:
        // WaitLoading.Cancel, the lucky-wheel receiver, then PopupController.Escape, which itself
        // closes the top popup. So one press closes a popup rather than leaving the scene.
        if (Input.GetKeyDown(KeyCode.Escape) && !WaitLoading.Cancel() && !PopupLuckyWheel.popupReceiverActive && PopupController.Escape() == PopupName.none)
        {
            GotoHome(); 
        }
    }

    IEnumerator UpdateLiveTime()
    {
        // Unity's object test turns false once the component is destroyed, which ends the loop.
        while (this)
        {
            if (DataController.main)
            {
                DataController.main.UpdateLive();
                // Shows the remaining unitTime minus liveTime in minute format, next to the life
                // count.
                textLiveTime.text = TextTime.ShowTimeMinute(DataController.main.unitTime - DataController.main.liveTime);
                textLive.text = DataController.main.live.ToString();
                // The free-spin badge is shown only while luckyWheel is above zero, and SetActive
                // is called only when its state must change.
                if (DataController.main.luckyWheel > 0)
                {
                    if (!numberFreeSpin.activeInHierarchy)
                    {
                        numberFreeSpin.SetActive(true);
                    }
                    textNumberFreeSpin.text = DataController.main.luckyWheel.ToString();
                }
                else if (numberFreeSpin.activeInHierarchy)
                {
                    numberFreeSpin.SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Places each button on the scrolled path and picks its level number. The board length grows
    /// with currentCountUnit, and cycleStart is that length rounded down to a whole cycle of 330
    /// points (15 buttons x 22).
    /// </summary>
    public void UpdatePositionButton()
    {
        // Example: if lengthBoard is 700, then k = 2, cycleStart = 660, and button 0 first gets 660;
        // 660 < 700, so it is pushed on to 990, which gives level 990/22+1 = 46 and path index 290.
        int lengthBoard = (lineMap.Length + lineMap.LengthLine * 2) * 2 * lineMap.currentCountUnit;
        int k = lengthBoard / (unitDistanceMap * buttonTfm.Length);
        int cycleStart = k * unitDistanceMap * buttonTfm.Length;

        for (int i = 0, lengthPosition; i < buttonTfm.Length; i++)
        {
            lengthPosition = i * unitDistanceMap + cycleStart;
            // A slot that falls before the board start moves one full cycle ahead, so the buttons
            // always fill the 330 points that begin at lengthBoard.
            if (lengthPosition < lengthBoard)
            {
                lengthPosition += unitDistanceMap * buttonTfm.Length;
            }
            mapNumber[i] = lengthPosition / unitDistanceMap + 1;
            //change position map
            lengthPosition -= lengthBoard;
            if (mapNumber[i] > limitMap)
            {
                buttonTfm[i].localPosition = new Vector2(100, 0);
            }
            else
            {
                buttonTfm[i].localPosition = lineMap.positionsLine[lengthPosition];
                // A level past mapInfo's length is shown as locked, with no number, the lock
                // sprite and black stars. mapInfo's length is thus the count of unlocked levels.
                if (mapNumber[i] > DataController.main.mapInfo.Length)
                {
                    txts[i].text = string.Empty;
                    renderMaps[i].sprite = lockMap;
                    foreach (var item in buttonsCamera[i].stars)
                    {
                        item.sprite = blackStar;
                    }
                }
                else
                {
                    txts[i].text = mapNumber[i].ToString();
                    renderMaps[i].sprite = openMap;
                    // Each mapInfo character is that level's star count, from '0' to '3'. Any
                    // other character leaves the previous stars on this reused button. stars needs
                    // at least three entries.
                    switch (DataController.main.mapInfo[mapNumber[i] - 1])
                    {
                        case '0':
                            foreach (var item in buttonsCamera[i].stars)
                            {
                                item.sprite = blackStar;
                            }
                            break;
                        case '1':
                            buttonsCamera[i].stars[0].sprite = fullStar;
                            buttonsCamera[i].stars[1].sprite = blackStar;
                            buttonsCamera[i].stars[2].sprite = blackStar;
                            break;
                        case '2':
                            buttonsCamera[i].stars[0].sprite = fullStar;
                            buttonsCamera[i].stars[1].sprite = fullStar;
                            buttonsCamera[i].stars[2].sprite = blackStar;
                            break;
                        case '3':
                            buttonsCamera[i].stars[0].sprite = fullStar;
                            buttonsCamera[i].stars[1].sprite = fullStar;
                            buttonsCamera[i].stars[2].sprite = fullStar;
                            break;
                    }
                }
            }
        }

    }

    public void ButtonThemes()
    {
        PopupController.ActivePopupThemesChoose();
    }

    /// <summary>
    /// All fifteen NumberN handlers differ only in the mapNumber slot they read. Each one ignores
    /// taps during an inherited slide or while a popup is open.
    /// </summary>
    public void Number1()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[0];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void Number2()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[1];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void Number3()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[2];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void Number4()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[3];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void Number5()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[4];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void Number6()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[5];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void Number7()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[6];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void Number8()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[7];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void Number9()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[8];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void Number10()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[9];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void Number11()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[10];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void Number12()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[11];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void Number13()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[12];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void Number14()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[13];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void Number15()
    {
        if (notSlide && enableSlide)
        {
            serialMap = mapNumber[14];
            openPopupShowTarget = true;
            LoadMap(serialMap);
        }
    }

    public void UpdateTxtDiamond()
    {
        textDiamond.text = StringNumber.ShowNumber(DataController.main.diamond, 999);
    }

    /// <summary>
    /// A locked level only shows a dialog. Otherwise lives are saved. With at least one life,
    /// Maps/map{level} is loaded into GameObjectBundle.map, the target popup opens, and the
    /// back-stack is cleared so closing that popup returns to no older popup. With no lives the
    /// out-of-life popup opens instead.
    /// </summary>
    private void LoadMap(int level)
    {
        if (level > DataController.main.mapInfo.Length)
        {
            Dialog.ShowText("Map locked");
            return;
        }

        if (Controller.main)
        {
            Controller.main.SoundButton();
        }

        DataController.main.SaveLive();
        if (DataController.main.live > 0)
        {
            GameObjectBundle.map = Map.GetMap("Maps/map" + level);
            PopupController.ActivePopupShowTarget();
            PopupController.ClearStack();
        }
        else
        {
            PopupController.ActivePopupOutOfLive();
        }
    }

    public void PopupBuyLive()
    {
        PopupController.ActivePopupOutOfLive();
    }

    /// <summary>
    /// Saves the scroll so the map reopens at the same place, then closes the top popup and opens
    /// the gameplay scene.
    /// </summary>
    public void Play()
    {
        SavePosition();
        PopupController.Escape();
        Controller.OpenGamePlayScene();
    }

    public void ShowShop()
    {
        PopupController.ActivePopupShop();
    }

    /// <summary>
    /// If no video can be shown now, WaitLoading is handed this method to try again. RewardLive is
    /// the callback given to the ad.
    /// </summary>
    public void WachVideo()
    {
        if (!Ads.main.ShowRewardBasedVideo(RewardLive))
        {
            WaitLoading.ReshowRewardVideo(WachVideo);
        }
    }

    /// <summary>
    /// Adds one life, and if a tap's load is pending, tries that level again a single time.
    /// </summary>
    void RewardLive()
    {
        DataController.main.Add1Live();
        Dialog.ShowText("You got +1 life");
        if (openPopupShowTarget)
        {
            openPopupShowTarget = false;
            LoadMap(serialMap);
        }
        Analitics.SendEvent("Get more lives");
    }

    /// <summary>
    /// The analytics events fire when ShowRewardBasedVideo returns true, not in the reward
    /// callback. The diamond comes from AddOneDiamond, which is passed as that callback.
    /// </summary>
    public void FreeGem()
    {
        if (Ads.main.ShowRewardBasedVideo(DataController.main.AddOneDiamond))
        {
            Analitics.SendEvent("Free_gem");
            Analitics.SendEvent("Select_map_free_gem");
        }
        else
        {
            WaitLoading.ReshowRewardVideo(FreeGem);
        }
    }

    /// <summary>
    /// Only when Buy5Live succeeds is the pending level retried.
    /// </summary>
    public void Buy5Lives()
    {
        if (DataController.main.Buy5Live())
        {
            if (openPopupShowTarget)
            {
                openPopupShowTarget = false;
                LoadMap(serialMap);
            }
        }
    }

    /// <summary>
    /// Moves every slider transform by the same shift so the first one lands on the saved y and
    /// their spacing is kept. For example, saved 12 with the first at 2 shifts all by 10. Without a
    /// save nothing moves.
    /// </summary>
    public void SetPositionFromSave()
    {
        keySave = "SlideMap";
        if (PlayerPrefs.HasKey(keySave))
        {
            Vector3 shift = new Vector3(0, PlayerPrefs.GetFloat(keySave),0);
            shift.y -= slidersTransform[0].localPosition.y;
            foreach (var item in slidersTransform)
            {
                item.localPosition += shift;
            }
            lineMap.MoveUp(PlayerPrefs.GetInt("CurrentCount"));
        }
    }

    /// <summary>
    /// Writes the two keys that SetPositionFromSave reads back.
    /// </summary>
    public void SavePosition()
    {
        keySave = "SlideMap";
        PlayerPrefs.SetFloat(keySave, slidersTransform[0].localPosition.y);
        PlayerPrefs.SetInt("CurrentCount", lineMap.currentCountUnit);
    }

    public void Setting()
    {
        PopupController.ActivePopupSetting();
    }

    public void PlaySoundButton()
    {
        if (Controller.main)
        {
            Controller.main.SoundButton();
        }
    }

    public void GotoHome()
    {
        SceneManager.LoadScene("Home");
    }

    public void ThemesSpots()
    {
        PopupController.ActivePopupThemesSpots();
    }

    public void LuckyWheel()
    {
        PopupController.ActivePopupLuckyWheel();
    }

}
