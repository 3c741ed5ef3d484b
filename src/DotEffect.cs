/*
 * Drives one visual effect at a time on a dot, chosen by type and advanced each fixed step: a
 * steady squash-and-stretch while picked, a single swell-and-settle for a hint, and a shrink,
 * sprite swap and regrow for a shuffle. Disappear spawns a crash effect matching the given spot
 * color and hides the dot, and SetNone ends any effect by restoring rootScale and full opacity.
 */
using UnityEngine;

public class DotEffect : MonoBehaviour
{
      public Dot holder;
      public SpriteRenderer render;
      public TypeDotEffect type;
      Vector4 color = Vector4.one;
      float distanceA;
      float omega = Dot.PIDiv2;
      float speed;
      public Vector2 scale;
      public Vector2 rootScale;
      bool isUp;
      bool upFirst;
      Sprite sprite;


      private void FixedUpdate()
      {
            switch (type)
            {
                  // Width grows as height shrinks by the same amount, up to 0.08, so the dot
                  // squashes around rootScale; this keeps running until something calls SetNone.
                  case TypeDotEffect.pick:
                        omega += 0.02f;
                        distanceA = 0.08f * Handle.OscillateConsecutive(omega);
                        scale.x = rootScale.x + distanceA;
                        scale.y = rootScale.y - distanceA;
                        transform.localScale = scale;
                        break;
                  case TypeDotEffect.disappear:
                        break;
                  case TypeDotEffect.hint:
                        // The swell grows while omega climbs past 1.5, then falls back as omega
                        // drops to 0, where the effect ends by itself.
                        if (upFirst)
                        {
                              omega -= 0.06f;
                              if (omega <= 0)
                              {
                                    SetNone();
                                    break;
                              }
                              distanceA = 0.2f * Handle.OscillateConsecutive(omega);
                              scale.y = scale.x = rootScale.x + distanceA;
                              transform.localScale = scale;
                        }
                        else
                        {
                              omega += 0.06f;
                              distanceA = 0.2f * Handle.OscillateConsecutive(omega);
                              scale.y = scale.x = rootScale.x + distanceA;
                              transform.localScale = scale;

                              if (omega > 1.5f)
                              {
                                    upFirst = true;
                              }
                        }
                        break;
                  // The dot shrinks by speed each step, takes the new sprite at zero, then grows
                  // until scale.x reaches 1, where SetNone snaps it to rootScale.
                  case TypeDotEffect.shuffle:
                        if (isUp)
                        {
                              if (scale.x < 1f) scale.x += speed; else SetNone();
                              scale.y = scale.x;
                              transform.localScale = scale;
                        }
                        else
                        {
                              if (scale.x > 0)
                              {
                                    scale.x -= speed;
                              }
                              else
                              {
                                    scale.x = 0;
                                    render.sprite = sprite;
                                    // A dot that has an arrow gets a fresh one under this
                                    // transform, pointed using the holder's spot from the
                                    // controller's list.
                                    if (holder.dotArrow)
                                    {
                                          Destroy(holder.dotArrow.gameObject);
                                          GameObject arrowObj = Instantiate(GameController.main.dotArrowPrefab, transform);
                                          if (holder.dotArrow)
                                          {
                                                Destroy(holder.dotArrow.gameObject);
                                          }
                                          holder.dotArrow = arrowObj.GetComponent<DotArrow>();
                                          holder.dotArrow.SetArrow(GameController.main.spots.serialSpots[holder.serialSpot]);
                                    }
                                    isUp = true;
                              }
                              scale.y = scale.x;
                              transform.localScale = scale;
                        }
                        break;
            }
      }
      public void StartPick()
      {
            // Starting omega at Dot.PIDiv2, as the field default does, makes each pick begin from
            // the same phase.
            omega = Dot.PIDiv2;
            type = TypeDotEffect.pick;
      }

      public void Disappear(Spot spotCrashExtra)
      {
            GameObject bomb;
            // Any spot outside the six listed colors gets the plain crash prefab.
            switch (spotCrashExtra)
            {
                  case Spot.blue:
                        bomb = Instantiate(GameController.main.crashBluePrefab);
                        break;
                  case Spot.green:
                        bomb = Instantiate(GameController.main.crashGreenPrefab);
                        break;
                  case Spot.purple:
                        bomb = Instantiate(GameController.main.crashPurplePrefab);
                        break;
                  case Spot.red:
                        bomb = Instantiate(GameController.main.crashRedPrefab);
                        break;
                  case Spot.white:
                        bomb = Instantiate(GameController.main.crashWhitePrefab);
                        break;
                  case Spot.yellow:
                        bomb = Instantiate(GameController.main.crashYellowPrefab);
                        break;
                  default:
                        bomb = Instantiate(GameController.main.crashPrefab);
                        break;
            }
            // The crash effect copies the dot's current position and scale.
            bomb.transform.localPosition = transform.localPosition;
            bomb.transform.localScale = transform.localScale;
            isUp = false;
            speed = 0.2f;
            type = TypeDotEffect.disappear;
            SetNone();
            gameObject.SetActive(false);
            // After SetNone, scale equals rootScale, so the hidden dot keeps its root size for
            // when it is shown again.
            transform.localScale = scale;
      }


      public void SetNone()
      {
            type = TypeDotEffect.none;
            transform.localScale = scale = rootScale;
            color.w = 1f;
            render.color = color;
      }

      public void Hint()
      {
            // A hint starts only when no effect is running, so it never interrupts a pick or a
            // shuffle.
            if (type == TypeDotEffect.none)
            {
                  omega = 0f;
                  upFirst = false;
                  type = TypeDotEffect.hint;
            }
      }

      public void Shuffle(Sprite sprite)
      {
            type = TypeDotEffect.shuffle;
            speed = 0.2f;
            isUp = false;
            // Only the sprite is stored here; the swap waits until the dot has shrunk to zero.
            this.sprite = sprite;
      }
}
