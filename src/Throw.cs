/*
 * Throws the object with its Rigidbody2D: the body turns dynamic with a fixed velocity and spin
 * while a coroutine shrinks the object to zero, then it is put back at its start position and
 * rotation with a static body, still at zero scale. The running field marks a throw in progress
 * and lets a new throw stop the old coroutine.
 */
using System.Collections;
using UnityEngine;

public class Throw : MonoBehaviour
{
      IEnumerator running;
      Vector2 startScale;
      Vector2 startPosition;

      public void Enable()
      {
            // A throw still running is stopped, and the new one keeps its start, not the shrunken
            // scale and moved position it has reached.
            if (running != null)
            {
                  StopCoroutine(running);
            }
            else
            {
                  startScale = transform.localScale;
                  startPosition = transform.localPosition;
            }
            running = Running();
            StartCoroutine(running);
      }
      IEnumerator Running()
      {
            Vector2 scale = startScale;
            Rigidbody2D rig = GetComponent<Rigidbody2D>();
            rig.bodyType = RigidbodyType2D.Dynamic;
            rig.velocity = new Vector2(40, 120);
            rig.angularVelocity = 300;
            while (scale.x > 0)
            {
                  yield return new WaitForSeconds(Time.deltaTime);
                  // Scale falls by 2 per second, so a start scale of 1 vanishes in about half a
                  // second; y copies x.
                  scale.x -= Time.deltaTime * 2f;
                  if (scale.x < 0) scale.x = 0;
                  scale.y = scale.x;
                  transform.localScale = scale;
            }
            transform.localPosition = startPosition;
            transform.localRotation = Quaternion.Euler(Vector3.zero);
            rig.bodyType = RigidbodyType2D.Static;
            running = null;
      }
}
