/*
 * Scales the object uniformly in one burst each time it is enabled: each frame the scale gains the
 * current speed and the speed gains force. Without reverse it stops when the speed turns against
 * the sign of speed, a peak when force opposes speed; with reverse it keeps going while past the
 * start scale and snaps to it on crossing. Reverse sends a stopped zoom back, snaps to the start
 * scale, restores the authored signs and disables itself.
 */
using UnityEngine;

public class Zoom : MonoBehaviour
{
      public float speed;
      public float force;
      float currentSpeed;
      float startScale;
      Vector2 scale;
      public bool moving;
      public bool reverse;
      bool returning;

      private void Awake()
      {
            // Only the x component of the start scale is kept, and y always copies x.
            startScale = transform.localScale.x;
            scale = transform.localScale;
      }

      private void OnEnable()
      {
            currentSpeed = speed;
            moving = true;
            returning = false;
      }

      // Update is called once per frame
      void Update()
      {
            if (moving)
            {
                  // Example: speed 0.1 and force -0.025 add 0.1, 0.075, 0.05 and 0.025, ending
                  // 0.25 above the start scale.
                  scale.x += currentSpeed;
                  scale.y = scale.x;
                  transform.localScale = scale;

                  currentSpeed += force;

                  moving = false;

                  if (speed > 0)
                  {
                        if (reverse)
                        {
                              if (scale.y > startScale)
                              {
                                    moving = true;
                              }
                              else
                              {
                                    scale.x = scale.y = startScale;
                                    transform.localScale = scale;
                              }
                        }
                        else if (currentSpeed > 0)
                        {
                              moving = true;
                        }
                        else if (returning)
                        {
                              scale.x = scale.y = startScale;
                              transform.localScale = scale;
                              // Restoring the signs lets the next enable replay the authored zoom.
                              speed = -speed;
                              force = -force;
                              enabled = false;
                        }
                  }
                  else if (reverse)
                  {
                        if (scale.y < startScale)
                        {
                              moving = true;
                        }
                        else
                        {
                              scale.x = scale.y = startScale;
                              transform.localScale = scale;
                        }
                  }
                  else if (currentSpeed < 0)
                  {
                        moving = true;
                  }
                  else if (returning)
                  {
                        scale.x = scale.y = startScale;
                        transform.localScale = scale;
                        speed = -speed;
                        force = -force;
                        enabled = false;
                  }
            }
      }

      /// <summary>
      /// Ignored while moving or returning; flipping force along with speed makes the way back
      /// mirror the way out.
      /// </summary>
      public void Reverse()
      {
            if (!moving && !returning)
            {
                  returning = moving = true;
                  speed = -speed;
                  currentSpeed = speed;
                  force = -force;
            }
      }
}
