using System;
using UnityEngine;

/// <summary>
/// The player's state, loaded from PlayerPrefs and saved on each change; one copy is kept across
/// scenes.
/// </summary>
public class DataController : MonoBehaviour
{
    public static DataController main;

    const int maxLive = 5;

    public int live;

    /// <summary>
    /// Seconds for one life to come back.
    /// </summary>
    public float unitTime;

    /// <summary>
    /// Seconds since the last life came back; 0 at full lives.
    /// </summary>
    public float liveTime;

    public int diamond;

    /// <summary>
    /// One char a level reached, '0' to '3' stars.
    /// </summary>
    public string mapInfo;

    public int luckyWheel;

    public int item1;
    public int item2;
    public int item3;
    public int item4;

    public event Event changeTxtEvent;

    /// <summary>
    /// When the last life came back, on the clock, so lives come back while the game is closed.
    /// </summary>
    DateTime lastLiveTime;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (main)
        {
            Destroy(this);
            return;
        }
        main = this;
        live = PlayerPrefs.GetInt("Live", maxLive);
        lastLiveTime = PlayerPrefs.HasKey("LiveTime") ? DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("LiveTime"))) : DateTime.Now;
        diamond = PlayerPrefs.GetInt("Diamond");
        mapInfo = PlayerPrefs.GetString("MapInfo", "0");
        luckyWheel = PlayerPrefs.GetInt("LuckyWheel");
        item1 = PlayerPrefs.GetInt("Item1");
        item2 = PlayerPrefs.GetInt("Item2");
        item3 = PlayerPrefs.GetInt("Item3");
        item4 = PlayerPrefs.GetInt("Item4");
    }

    public void UpdateLive()
    {
        DateTime now = DateTime.Now;
        if (live < maxLive)
        {
            int comeBack = (int)((now - lastLiveTime).TotalSeconds / unitTime);
            live = Math.Min(maxLive, live + comeBack);
            lastLiveTime = lastLiveTime.AddSeconds(comeBack * unitTime);
        }
        if (live >= maxLive)
        {
            lastLiveTime = now;
        }
        liveTime = (float)(now - lastLiveTime).TotalSeconds;
    }

    public void SaveLive()
    {
        UpdateLive();
        PlayerPrefs.SetInt("Live", live);
        PlayerPrefs.SetString("LiveTime", lastLiveTime.ToBinary().ToString());
    }

    public void Add1Live()
    {
        live = Math.Min(maxLive, live + 1);
        SaveLive();
    }

    /// <summary>
    /// Fills the lives for 5 diamonds; false when the diamonds are short.
    /// </summary>
    public bool Buy5Live()
    {
        if (!UpdateDiamond(-5))
        {
            return false;
        }
        live = maxLive;
        SaveLive();
        return true;
    }

    /// <summary>
    /// False, with nothing changed and the OutOfDiamon popup open, when the diamonds would go
    /// below 0.
    /// </summary>
    public bool UpdateDiamond(int change)
    {
        if (diamond + change < 0)
        {
            PopupController.ActivePopupOutOfDiamond();
            return false;
        }
        diamond += change;
        PlayerPrefs.SetInt("Diamond", diamond);
        ChangeAllText();
        return true;
    }

    public void AddOneDiamond()
    {
        UpdateDiamond(1);
    }

    public void ChangeAllText()
    {
        if (changeTxtEvent != null)
        {
            changeTxtEvent();
        }
    }

    public void SaveLuckyWheel()
    {
        PlayerPrefs.SetInt("LuckyWheel", luckyWheel);
    }

    public void Add1LuckyWheel()
    {
        luckyWheel++;
        SaveLuckyWheel();
    }

    public void SaveSupportItem(bool saveItem1, bool saveItem2, bool saveItem3, bool saveItem4)
    {
        if (saveItem1)
        {
            PlayerPrefs.SetInt("Item1", item1);
        }
        if (saveItem2)
        {
            PlayerPrefs.SetInt("Item2", item2);
        }
        if (saveItem3)
        {
            PlayerPrefs.SetInt("Item3", item3);
        }
        if (saveItem4)
        {
            PlayerPrefs.SetInt("Item4", item4);
        }
    }
}
