/*
 * Animates a cage once its public crash flag is raised: the cage spins while rocking back and
 * forth, then an ice cage settles upright and clears the flag, while any other cage falls under
 * the shared static force and is destroyed below y = -20. SetIce switches the cage to its ice
 * sprite and stores a number.
 */
using UnityEngine;

public class Cage : MonoBehaviour
{
      public SpriteRenderer render;
      public Sprite spriteIce;
      public bool isIce;
      public bool checkCrash;
      public bool isCloud;
      public int number;
      public bool crash;
      bool isThrown;
      float rotateSpeed;
      float speedFall;
      byte countTimeChange;
      byte countTimeVibrate;
      Vector2 position;
      public static float force;

      // Use this for initialization
      void Start()
      {
            // A positive roll gives a spin between 7 and 11 degrees per fixed step; a zero or
            // negative roll always gives -7.
            rotateSpeed = Random.Range(-4f, 4);
            if (rotateSpeed > 0)
            {
                  rotateSpeed += 7;
            }
            else
            {
                  rotateSpeed = -7;
            }
      }

      // Update is called once per frame
      void FixedUpdate()
      {
            if (crash)
            {
                  transform.Rotate(0, 0, rotateSpeed);
                  if (isThrown)
                  {
                        position.y += speedFall;
                        // force is static, so one value accelerates every falling cage; speedFall
                        // starts at 0, so the first falling step does not move the cage.
                        speedFall -= force;
                        transform.localPosition = position;
                        if (position.y < -20f)
                        {
                              Destroy(gameObject);
                        }
                  }
                  else if (++countTimeChange > 1)
                  {
                        // Only every second step gets here, since countTimeChange is reset below;
                        // the spin flips three times, and the fourth arrival ends the rocking.
                        if (++countTimeVibrate > 3)
                        {
                              if (isIce)
                              {
                                    transform.localRotation = Quaternion.Euler(Vector3.zero);
                                    countTimeVibrate = 0;
                                    crash = false;
                              }
                              else
                              {
                                    isThrown = true;
                                    // The fall starts from wherever the rocking left the cage.
                                    position = transform.localPosition;
                              }
                        }
                        else
                        {
                              countTimeChange = 0;
                              rotateSpeed = -rotateSpeed;
                        }
                  }
            }
      }

      public void SetIce(int number)
      {
            this.number = number;
            isIce = true;
            render.sprite = spriteIce;
      }
}
