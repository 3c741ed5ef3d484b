/*
 * Destroys its own game object two seconds after Start, through a coroutine that waits on scaled
 * game time.
 */
using System.Collections;
using UnityEngine;

public class CheckDestroy : MonoBehaviour
{
      void Start()
      {
            StartCoroutine(Request(2));
      }
      IEnumerator Request(float time)
      {
            yield return new WaitForSeconds(time);
            Destroy(gameObject);
      }
}
