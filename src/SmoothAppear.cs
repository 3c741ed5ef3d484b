/*
 * Fades its sprite in from transparent white each time it is enabled, holds it fully visible for
 * timeShow seconds, then fades it out and destroys or deactivates the object. Alpha changes by a
 * fixed amount per fixed step, so speedShowUp 0.05 reaches full opacity in 20 steps.
 */
using UnityEngine;

public class SmoothAppear : MonoBehaviour
{
      public float speedShowUp;
      public float speedHide;
      public float timeShow;
      public bool destroyWentHide;
      public SpriteRenderer render;
      bool processHide;
      float currentShowTime;
      float startShowTime;
      Vector4 color;

      private void Awake()
      {
            if (!render)
            {
                  render = GetComponent<SpriteRenderer>();
            }
      }


      private void OnEnable()
      {
            currentShowTime = startShowTime = 0;
            // The color is forced to white, so any tint set on the renderer is replaced.
            color = new Vector4(1, 1, 1, 0);
            render.color = color;
            processHide = false;
      }


      private void FixedUpdate()
      {
            if (processHide)
            {
                  if (currentShowTime < timeShow)
                  {
                        // The hold is measured in game time from the moment alpha reached 1.
                        currentShowTime = Time.time - startShowTime;
                  }
                  else
                  {
                        color.w -= speedHide;
                        if (color.w <= 0)
                        {
                              // Alpha is clamped and applied before the object goes away, so it
                              // ends fully transparent.
                              color.w = 0;
                              render.color = color;
                              if (destroyWentHide)
                              {
                                    Destroy(gameObject);
                              }
                              else
                              {
                                    gameObject.SetActive(false);
                              }
                        }
                        render.color = color;
                  }
            }
            else
            {
                  color.w += speedShowUp;
                  if (color.w >= 1f)
                  {
                        processHide = true;
                        color.w = 1f;
                        startShowTime = Time.time;
                  }
                  render.color = color;
            }
      }
}
