/*
 * Shows a loading text object that survives scene changes while the "Home" scene loads, animating
 * dots until the object is destroyed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
    public Text loadingTxt;
    public static Loading main;

    void Start()
    {
        // A newer instance destroys the previous one's whole GameObject and takes over main.
        if (main)
        {
            Destroy(main.gameObject);
        }
        main = this;
        StartCoroutine(WaitForGameLoading());
        DontDestroyOnLoad(this.gameObject);
        SceneManager.LoadScene("Home");
    }

    void Update()
    {

    }

    IEnumerator WaitForGameLoading()
    {
        // Every 0.75 s two dots are added, then the text resets to "Loading.", cycling one, two
        // and three dots.
        byte processWait = 0;
        // Unity's bool check on this ends the loop once destroyed.
        while (this)
        {
            yield return new WaitForSeconds(0.75f);
            if (processWait < 2)
            {
                loadingTxt.text += ".";
                processWait += 1;
            }
            else
            {
                processWait = 0;
                loadingTxt.text = "Loading.";
            }
        }
    }
}
