using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Pops the object in to its authored scale with a bounce that dies away each time it is enabled,
/// and, once Deactive is called and the pop-in is over, shrinks it to zero the same way in reverse.
/// Each frame the scale is the target minus a per-axis border times an oscillation, and the border
/// shrinks by decgrease while appearing and grows while disappearing.
/// </summary>
public class ZoomAppear : MonoBehaviour
{
      Vector2 scale;
      Vector2 targetScale;
      public Vector2 omegaSpeed;
      public Vector2 decgrease;
      public Vector2 starOmega;
      Vector2 omega;
      Vector2 border;
      bool active;
      public bool disappear;
      public UnityEvent onActive;
      public UnityEvent onDisable;

      private void Awake()
      {
            targetScale = transform.localScale;
      }

      private void OnEnable()
      {
            // The stored scale is zero on the first enable, so the object starts from nothing;
            // later enables start from the last animated scale.
            transform.localScale = scale;
            border = targetScale;

            omega = starOmega + Vector2.one;
            active = true;
            if (onActive != null)
            {
                  onActive.Invoke();
            }
      }

      // Update is called once per frame
      void Update()
      {
            if (active)
            {
                  scale.x = targetScale.x - border.x * Handle.OscillateConsecutive(omega.x);
                  scale.y = targetScale.y - border.y * Handle.OscillateConsecutive(omega.y);
                  omega += omegaSpeed;

                  transform.localScale = scale;
                  border -= decgrease;

                  // An axis whose border goes below 0 is held at 0 and drops below 0 again the
                  // next frame, so the pop-in ends on the first frame both borders are negative,
                  // leaving the exact target scale.
                  if (border.x < 0)
                  {
                        if (border.y < 0)
                        {
                              transform.localScale = targetScale;
                              active = false;
                        }
                        border.x = 0;
                  }
                  else if (border.y < 0)
                  {
                        if (border.x < 0)
                        {
                              transform.localScale = targetScale;
                              active = false;
                        }
                        border.y = 0;
                  }
            }
            else if (disappear)
            {
                  scale.x = targetScale.x - border.x * Handle.OscillateConsecutive(omega.x);
                  scale.y = targetScale.y - border.y * Handle.OscillateConsecutive(omega.y);
                  omega -= omegaSpeed;

                  transform.localScale = scale;
                  border += decgrease;

                  // When both borders pass their targets the object is left at zero scale but
                  // still active, so onDisable listeners such as Destroy or DeactiveGameObject can
                  // finish it.
                  if (border.x > targetScale.x)
                  {
                        if (border.y > targetScale.y)
                        {
                              transform.localScale = Vector2.zero;
                              disappear = false;
                              if (onDisable != null)
                              {
                                    onDisable.Invoke();
                              }
                        }
                        border.x = targetScale.x;
                  }
                  else if (border.y > targetScale.y)
                  {
                        if (border.x > targetScale.x)
                        {
                              transform.localScale = Vector2.zero;
                              disappear = false;
                              gameObject.SetActive(false);
                              if (onDisable != null)
                              {
                                    onDisable.Invoke();
                              }
                        }
                        border.y = targetScale.y;
                  }
            }
      }

      public void Destroy()
      {
            Destroy(gameObject);
      }

      public void DeactiveGameObject()
      {
            gameObject.SetActive(false);
      }

      public void Deactive()
      {
            // Only raises the flag; the disappearance waits until the pop-in has finished.
            disappear = true;
      }
}
