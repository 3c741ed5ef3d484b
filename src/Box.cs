/*
 * Holds a reference to a sprite renderer, set in the inspector, for other code to use.
 */
using UnityEngine;

public class Box : MonoBehaviour
{
      public SpriteRenderer render;
}
