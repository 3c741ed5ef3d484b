/*
 * Scrolls a set of transforms vertically by mouse drag: while the button is held they follow the
 * pointer's vertical movement, after release they keep gliding with decaying speed, and whenever
 * the first transform leaves the min to max range the speed is pulled back toward the nearest
 * bound. notSlide stays true until a single drag step moves further than border.
 */
using UnityEngine;

public class Slider : MonoBehaviour
{
      public float percentSpeed1 = 0.9f;
      public float percentSpeed2 = 0.1f;
      public bool enableSlide = true;

      public float startSpeed;
      public int mouseButton;

      public Transform[] slidersTransform;
      public float min;
      public float max;
      public float unitScreenY;
      public bool onCanvas;
      public bool reverse;
      public bool notSlide;
      public float rootPositionY;
      public float border = 20;
      public string keySave;
      private bool callDisable;
      float lastPositionY;
      float mousePositionCameraY;
      bool first = true;
      Vector3 speed;
      bool sliding;
      bool save;

      private void Start()
      {
            SetSlide();
      }


      /// <summary>
      /// Converts screen pixels to local units: one for canvas content, otherwise the orthographic
      /// camera's height in world units over the screen height in pixels.
      /// </summary>
      public void SetSlide()
      {
            if (onCanvas)
            {
                  unitScreenY = 1;
            }
            else
            {
                  unitScreenY = Camera.main.orthographicSize * 2f / Screen.height;
            }
      }


      void Update()
      {
            CallUpdate();
      }


      public void CallUpdate()
      {
            if (enableSlide && Input.GetMouseButtonDown(mouseButton))
            {
                  // On the press frame nothing is moved; the pointer is recorded and the border
                  // check is armed.
                  lastPositionY = Input.mousePosition.y;
                  speed.y = startSpeed;
                  callDisable = true;
                  save = true;
            }
            else if (enableSlide && Input.GetMouseButton(mouseButton))
            {
                  if (reverse)
                  {
                        speed.y = (lastPositionY - Input.mousePosition.y) * unitScreenY;
                  }
                  else
                  {
                        speed.y = (Input.mousePosition.y - lastPositionY) * unitScreenY;
                  }
                  if (callDisable)
                  {
                        // One frame's move beyond border pixels, scaled like the speed, marks the
                        // gesture as a real slide.
                        if (speed.y > border * unitScreenY || speed.y < -border * unitScreenY)
                        {
                              callDisable = false;
                              notSlide = false;
                        }
                  }
                  foreach (var i in slidersTransform)
                  {
                        i.localPosition += speed;
                  }
                  lastPositionY = Input.mousePosition.y;
            }
            else
            {
                  notSlide = true;
                  foreach (var i in slidersTransform)
                  {
                        i.localPosition += speed;
                  }
            }
            // The first listed transform stands for the range check.
            if (slidersTransform[0].localPosition.y < min)
            {
                  // Outside the range the speed is pulled toward the bound: with speed 0 and the
                  // first transform 10 below min, percentSpeed2 0.1 gives a speed of 1 upward.
                  speed.y = (speed.y + min - slidersTransform[0].localPosition.y) * percentSpeed2;
            }
            else if (slidersTransform[0].localPosition.y > max)
            {
                  speed.y = (speed.y + max - slidersTransform[0].localPosition.y) * percentSpeed2;
            }
            else
            {
                  // Inside the range the glide loses a share each frame; with 0.9 it keeps 90
                  // percent.
                  speed.y *= percentSpeed1;
            }
      }
}
