/*
 * Shows one shared message box that persists across scenes. Awake remembers the authored alphas
 * and hides the box at zero alpha. ShowText restarts a coroutine that sizes the background to the
 * text, fades text and background up to those alphas, holds, fades out and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Dialog : MonoBehaviour
{
    public static Dialog main;
    public Text text;
    public Image render;
    public float speed = 0.1f;
    Coroutine appearing;
    float alphaText;
    float alphaBackground;

    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (main)
        {
            Destroy(gameObject);
        }
        else
        {
            main = this;
        }

        // The authored alphas become the fade targets, so the fade scales them by 0 to 1.
        alphaText = text.color.a;
        alphaBackground = render.color.a;
        Vector4 color = text.color;
        color.w = 0;
        text.color = color;
        color = render.color;
        color.w = 0;
        render.color = color;
        gameObject.SetActive(false);
    }

    public static void ShowText(string text)
    {
        main.gameObject.SetActive(true);
        main.text.text = text;
        // A new message cuts off any fade in progress, and the new one starts again from zero
        // alpha.
        if (main.appearing != null)
        {
            main.StopCoroutine(main.appearing);
        }
        main.appearing = main.StartCoroutine(main.Appearing());
    }

    IEnumerator Appearing()
    {
        // Width is 18 per character capped at 500, plus 120. Height adds 60 for each whole 500 of
        // the uncapped width, plus 80. For example, 40 characters give 720, so the width is 620
        // and the height is 1*60+80 = 140.
        render.rectTransform.sizeDelta = new Vector2(Mathf.Clamp(text.text.Length * 18, 0, 500) + 120, (text.text.Length * 18 / 500* 60) + 80);

        Vector4 colorText = text.color;
        Vector4 colorRender = render.color;
        float intensity = 0;
        colorText.w = 0;
        colorRender.w = 0;
        // Each step adds speed, so a fade takes roughly 1/speed steps. The hold between the fades
        // lasts 0.1 s per character plus 1 s.
        while (intensity <= 1)
        {
            yield return new WaitForSeconds(Time.fixedDeltaTime);
            intensity += speed;
            colorText.w = alphaText * intensity;
            colorRender.w = alphaBackground * intensity;
            text.color = colorText;
            render.color = colorRender;
        }
        yield return new WaitForSeconds(text.text.Length * 0.1f + 1);
        while (intensity >= 0)
        {
            yield return new WaitForSeconds(Time.fixedDeltaTime);
            intensity -= speed;
            colorText.w = alphaText * intensity;
            colorRender.w = alphaBackground * intensity;
            text.color = colorText;
            render.color = colorRender;
        }
        gameObject.SetActive(false);
    }
}
