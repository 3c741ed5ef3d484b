/*
 * Moves an object through one launch each time it is enabled: every frame the position gains the
 * current speed and the speed gains force. Without reverse it stops once the vertical speed no
 * longer points the launch way, a peak when force opposes speed; with reverse it keeps going while
 * past the start height and snaps back to it on crossing. ReverseY sends a stopped object back,
 * and on arrival it snaps to the start height, restores the authored signs and disables itself.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
      public Vector3 speed;
      public Vector3 force;
      Vector3 currentSpeed;
      Vector3 startPosition;
      Vector3 currentPosition;
      public bool moving;
      public bool reverse;
      bool returning;

      private void Awake()
      {
            startPosition = transform.localPosition;
      }

      private void OnEnable()
      {
            // Each enable restarts from the authored speed; the start position was taken once in
            // Awake.
            currentSpeed = speed;
            moving = true;
            returning = false;
      }

      // Update is called once per frame
      void Update()
      {
            if (moving)
            {
                  // Example: speed.y 1 and force.y -0.25 add 1, 0.75, 0.5 and 0.25, then the speed
                  // reaches 0, so the object rests 2.5 above its start.
                  transform.localPosition += currentSpeed;

                  currentSpeed += force;

                  moving = false;

                  // The sign of speed.y picks the branch, so a zero speed.y takes the downward
                  // one.
                  if (speed.y > 0)
                  {
                        if (reverse)
                        {
                              if (transform.localPosition.y > startPosition.y)
                              {
                                    moving = true;
                              }
                              else
                              {
                                    currentPosition = transform.localPosition;
                                    currentPosition.y = startPosition.y;
                                    transform.localPosition = currentPosition;
                              }
                        }
                        else if (currentSpeed.y > 0)
                        {
                              moving = true;
                        }
                        else if (returning)
                        {
                              currentPosition = transform.localPosition;
                              currentPosition.y = startPosition.y;
                              transform.localPosition = currentPosition;
                              // Flipping speed and force back restores the authored values, so the
                              // next enable replays the same launch.
                              speed.y = -speed.y;
                              force.y = -force.y;
                              enabled = false;
                        }
                  }
                  else if (reverse)
                  {
                        if (transform.localPosition.y < startPosition.y)
                        {
                              moving = true;
                        }
                        else
                        {
                              currentPosition = transform.localPosition;
                              currentPosition.y = startPosition.y;
                              transform.localPosition = currentPosition;
                        }
                  }
                  else if (currentSpeed.y < 0)
                  {
                        moving = true;
                  }
                  else if (returning)
                  {
                        currentPosition = transform.localPosition;
                        currentPosition.y = startPosition.y;
                        transform.localPosition = currentPosition;
                        speed.y = -speed.y;
                        force.y = -force.y;
                        enabled = false;
                  }
            }
      }

      /// <summary>
      /// Ignored while moving or already returning; otherwise it relaunches with flipped speed, and
      /// since force flips too the return mirrors the outward path.
      /// </summary>
      public void ReverseY()
      {
            if (!moving && !returning)
            {
                  returning = moving = true;
                  speed.y = -speed.y;
                  currentSpeed.y = speed.y;
                  force.y = -force.y;
            }
      }
}
