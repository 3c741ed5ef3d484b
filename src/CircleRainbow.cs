/*
 * Flies a spinning circle from a start point onto a target dot: it pops up in size, moves with a
 * speed that keeps growing until it lands on the dot, shrinks away, then grows the dot back to
 * rootScale and destroys itself. Begin must run first to set the target and the step size; with
 * showRainbow false the flight is skipped and the dot is hidden and given its line state at once.
 */
using UnityEngine;

public class CircleRainbow : MonoBehaviour
{
      public Dot targetDot;
      byte process;
      float omegaScale;
      float speed = -8;
      float omegaMove = Dot.PIDiv2;
      float unit;
      Vector2 scale;
      Vector2 position;
      Vector2 target;
      float currentScaleMove;
      float add;
      float rootScale;
      bool move;

      /// <summary>
      /// Runs timeMove steps of the same accelerating recurrence used in FixedUpdate, then sets
      /// unit to one over the summed distance; as the recurrence is linear, the flight fraction
      /// then reaches 1 on the timeMove-th step. For timeMove = 2 the sum is 1, so unit stays 1 and
      /// the fraction goes 0, then 1.
      /// </summary>
      public void Begin(Vector2 beginPosition, Dot targetDot, int timeMove, float rootScale, bool showRainbow)
      {
            this.targetDot = targetDot;
            this.rootScale = rootScale;
            position = transform.localPosition = beginPosition;
            float time = 0;
            unit = 1;
            for (int i = 0; i < timeMove; i++)
            {
                  time += add;
                  add += unit;
                  unit += add / 40;
            }
            unit = 1f / time;
            add = 0;
            if (!showRainbow)
            {
                  process = 2;
                  transform.localScale = Vector2.zero;
                  Controller.main.SoundRainbowSpot();
                  targetDot.transform.localScale = Vector2.zero;
                  targetDot.SetLineDot();
            }
      }

      private void FixedUpdate()
      {
            transform.Rotate(0, 0, speed);
            switch (process)
            {
                  case 0:
                        omegaScale += 0.1f;
                        if (omegaScale >= 1)
                        {
                              omegaScale = 1;
                              process++;
                        }
                        // omegaScale climbs from 0 to 1 in steps of 0.1, so the pop-up lasts ten
                        // fixed steps.
                        scale.y = scale.x = Handle.Oscillate(omegaScale);
                        transform.localScale = scale * rootScale;
                        break;
                  case 1:
                        // The target is read every step, so the circle follows a dot that is still
                        // moving.
                        target = targetDot.transform.localPosition;
                        currentScaleMove += add;
                        add += unit;
                        unit += add / 40;
                        if (currentScaleMove >= 1)
                        {
                              // The dot is hidden at zero scale on arrival so the last phase can
                              // grow it back.
                              Controller.main.SoundRainbowSpot();
                              targetDot.transform.localScale = Vector2.zero;
                              targetDot.SetLineDot();
                              currentScaleMove = 1;
                              omegaScale = 0;
                              process++;
                        }
                        // The cumulative fraction is applied to the gap left from the current
                        // position, so the circle lands exactly on the target when the fraction
                        // reaches 1.
                        position = (target - position) * currentScaleMove + position;
                        transform.localPosition = position;
                        break;
                  case 2:
                        omegaScale += 0.1f;
                        if (omegaScale >= Dot.PIDiv2)
                        {
                              omegaScale = Dot.PIDiv2;
                              process++;
                        }
                        scale.y = scale.x = Mathf.Cos(omegaScale);
                        transform.localScale = scale * rootScale;
                        break;
                  case 3:
                        omegaScale -= 0.1f;
                        if (omegaScale <= 0)
                        {
                              omegaScale = 0;
                              process++;
                        }
                        scale.y = scale.x = Mathf.Cos(omegaScale);
                        // Here the dot, not the circle, is scaled, growing as the angle runs back
                        // to 0 where the cosine is 1, which leaves it at rootScale.
                        targetDot.transform.localScale = scale * rootScale;
                        break;
                  case 4:
                        Destroy(gameObject);
                        break;
            }
      }
}
