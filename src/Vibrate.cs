/*
 * Wobbles the object's rotation around its starting angle with a swing that shrinks by decreese
 * every frame, then waits distanceTime seconds and repeats, for times more rounds after the first.
 * Each enable starts a round at once.
 */
using UnityEngine;

public class Vibrate : MonoBehaviour
{
      public float border;
      public float decreese;
      public float speed;
      public int times;
      public float distanceTime;
      int currentTime;
      float currentBorder;
      float omega;
      float startAngle;
      float countTime;
      bool vibrating;

      private void Start()
      {
            // The rest angle is read once, so every wobble ends back at the angle the object had
            // at start.
            startAngle = transform.localRotation.eulerAngles.z;
      }

      private void OnEnable()
      {
            // The repeat count starts again from times on each enable.
            currentTime = times;
            currentBorder = border;
            omega = 0.5f;
            vibrating = true;
      }

      private void Update()
      {
            if(vibrating)
            {
                  // The swing is centered by subtracting half of it; with border 10 and decreese 1
                  // a round lasts ten frames.
                  transform.localRotation = Quaternion.Euler(0, 0, startAngle - currentBorder * 0.5f + currentBorder * Handle.OscillateConsecutive(omega));
                  currentBorder -= decreese;
                  omega += speed;
                  if (currentBorder <= 0)
                  {
                        transform.localRotation = Quaternion.Euler(0, 0, startAngle);
                        countTime = 0;
                        vibrating = false;
                  }
            }
            else if (currentTime > 0)
            {
                  countTime += Time.deltaTime;
                  if(countTime >= distanceTime)
                  {
                        currentTime--;
                        currentBorder = border;
                        omega = 0.5f;
                        vibrating = true;
                  }
            }
      }
}
