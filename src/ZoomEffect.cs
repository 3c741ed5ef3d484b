/*
 * Pulses the object's scale while the pointer is over it: a pulse grows the scale by 0.1 from its
 * current size, holds while the pointer stays, and shrinks back once it leaves. Each step adds a
 * tenth of the frame time and waits a frame, so each way takes about a second. With automatic set
 * there is no hold and the flag is raised again after each pulse, so it keeps pulsing until the
 * pointer leaves between pulses.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class ZoomEffect : MonoBehaviour, IPointerExitHandler, IPointerEnterHandler
{
      public bool enable;
      public bool automatic;
      Vector3 startScale;

      void Awake()
      {
            startScale = transform.localScale;
      }

      /// <summary>
      /// Deactivating stops the pulse midway, so each enable starts it again from the start scale.
      /// </summary>
      void OnEnable()
      {
            StopAllCoroutines();
            transform.localScale = startScale;
            StartCoroutine(Effect());
      }

      IEnumerator Effect()
      {
            float speed = 0.1f;
            // A destroyed component compares as false in Unity, so the loop ends with it.
            while (this)
            {
                  if (enable)
                  {
                        // The base is whatever the scale is when a pulse begins.
                        float minScale = transform.localScale.x;
                        float maxScale = minScale + 0.1f;
                        Vector2 currentScale = new Vector2(minScale, minScale);
                        while (currentScale.x < maxScale)
                        {
                              currentScale.x += Time.deltaTime * speed;
                              currentScale.y = currentScale.x;
                              transform.localScale = currentScale;
                              if (currentScale.x > maxScale)
                              {
                                    currentScale.x = maxScale;
                                    currentScale.y = currentScale.x;
                                    transform.localScale = currentScale;
                              }
                              yield return new WaitForSeconds(Time.deltaTime);
                        }
                        // The grow phase always finishes; leaving the pointer only ends this hold.
                        while (enable && !automatic)
                        {
                              yield return new WaitForSeconds(Time.deltaTime);
                        }
                        while (currentScale.x > minScale)
                        {
                              currentScale.x -= Time.deltaTime * speed;
                              currentScale.y = currentScale.x;
                              transform.localScale = currentScale;
                              if (currentScale.x < minScale)
                              {
                                    currentScale.x = minScale;
                                    currentScale.y = currentScale.x;
                                    transform.localScale = currentScale;
                              }
                              yield return new WaitForSeconds(Time.deltaTime);
                        }
                        // Re-arming here starts another pulse even if the pointer left during this
                        // one.
                        if (automatic)
                        {
                              enable = true;
                        }
                  }
                  yield return new WaitForSeconds(Time.deltaTime);
            }
      }

      /// <summary>
      /// Enter and exit only toggle the flag that the coroutine reads.
      /// </summary>
      public void OnPointerEnter(PointerEventData eventData)
      {
            enable = true;
      }
      public void OnPointerExit(PointerEventData eventData)
      {
            enable = false;
      }
}
