/*
 * Shows an animated loading label that changes every 0.1 seconds: Loading., Loading.., Loading...,
 * then plain Loading, and round again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TextLoading : MonoBehaviour
{
      public Text host;
      string textLoading = "Loading";
      private void OnEnable()
      {
            // Stopping first keeps repeated enables from running two loops; the dot count carries
            // over between enables.
            StopAllCoroutines();
            if (host)
            {
                  StartCoroutine(CoroutineLoading());
            }
      }
      IEnumerator CoroutineLoading()
      {
            while (true)
            {
                  if (textLoading.Length < 10) textLoading += "."; else textLoading = "Loading";
                  host.text = textLoading;
                  yield return new WaitForSeconds(0.1f);
            }
      }
}
