/*
 * Five-star rating panel: each Star method lights that many stars, stores the rating and enables
 * the rate button. RateButton saves a Rate PlayerPrefs key and opens the store page for ratings of
 * 4 or 5. For ratings of 1 to 3 it opens an Android email chooser for feedback instead, then hides
 * the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Rate : MonoBehaviour
{
    public Button RateBtn;
    public Text starTxt;

    public Image star1;
    public Image star2;
    public Image star3;
    public Image star4;
    public Image star5;

    /// <summary>
    /// Rating from 1 to 5; it stays 0 until a star is pressed, which is why RateBtn starts
    /// non-interactable.
    /// </summary>
    byte star;

    /// <summary>
    /// Single-element recipient list passed as the intent's EXTRA_EMAIL array.
    /// </summary>
    private string[ ] sentToEmail = new string[]{string.Empty };

    private void Start()
    {
        star1.color = ColorController.main.colorDark;
        star2.color = ColorController.main.colorDark;
        star3.color = ColorController.main.colorDark;
        star4.color = ColorController.main.colorDark;
        star5.color = ColorController.main.colorDark;

        RateBtn.interactable = false;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Stars up to the chosen one get Vector4.one, which converts to opaque white; the rest get the
    /// dark theme colour.
    /// </summary>
    public void Star1()
    {
        starTxt.text = "1 Star";
        star1.color = Vector4.one;
        star2.color = ColorController.main.colorDark;
        star3.color = ColorController.main.colorDark;
        star4.color = ColorController.main.colorDark;
        star5.color = ColorController.main.colorDark;

        star = 1;

        RateBtn.interactable = true;
    }

    public void Star2()
    {
        starTxt.text = "2 Star";
        star1.color = Vector4.one;
        star2.color = Vector4.one;
        star3.color = ColorController.main.colorDark;
        star4.color = ColorController.main.colorDark;
        star5.color = ColorController.main.colorDark;

        star = 2;

        RateBtn.interactable = true;
    }

    public void Star3()
    {
        starTxt.text = "3 Star";
        star1.color = Vector4.one;
        star2.color = Vector4.one;
        star3.color = Vector4.one;
        star4.color = ColorController.main.colorDark;
        star5.color = ColorController.main.colorDark;

        star = 3;

        RateBtn.interactable = true;
    }

    public void Star4()
    {
        starTxt.text = "4 Star";
        star1.color = Vector4.one;
        star2.color = Vector4.one;
        star3.color = Vector4.one;
        star4.color = Vector4.one;
        star5.color = ColorController.main.colorDark;

        star = 4;

        RateBtn.interactable = true;
    }

    public void Star5()
    {
        star1.color = Vector4.one;
        star2.color = Vector4.one;
        star3.color = Vector4.one;
        star4.color = Vector4.one;
        star5.color = Vector4.one;

        starTxt.text = "5 Star";

        star = 5;
        RateBtn.interactable = true;
    }

    public void RateButton()
    {
        // Strictly greater than 3, so a 3-star rating still goes to feedback.
        if (star > 3)
        {
            PlayerPrefs.SetString("Rate", string.Empty);

            Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenrarel.amazingdots");
        }
        else
        {
            StartCoroutine(FeedBack());
        }
    }


    /// <summary>
    /// Waits for the end of the frame, then builds an Android ACTION_SEND intent through the JNI
    /// bridge; AndroidJavaClass only works in an Android player.
    /// </summary>
    IEnumerator FeedBack()
    {
        yield return new WaitForEndOfFrame();

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        // The message/rfc822 type narrows the chooser to email apps.
        intentObject.Call<AndroidJavaObject>("setType", "message/rfc822");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Feedback to rolling in the dark");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), string.Empty);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_EMAIL"), sentToEmail);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // createChooser wraps the intent so the user picks the app, and startActivity launches it
        // from Unity's current activity.
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Please give us feedback via Gmail to improve this game. Thank you for your support!");

        currentActivity.Call("startActivity", jChooser);

        // The panel is hidden right after the chooser opens, without waiting for the email to be
        // sent.
        gameObject.SetActive(false);
    }
}
