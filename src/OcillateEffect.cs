/*
 * Moves an object back and forth on each axis every frame, setting its position to a base plus
 * border times the oscillation of an angle that advances by speed per frame. The base is the start
 * position shifted back by half of border on each axis, and rootOmega sets the starting phase.
 */
using UnityEngine;

public class OcillateEffect : MonoBehaviour
{
      public Vector2 border;
      public Vector2 speed;
      public Vector2 rootOmega;
      Vector2 position;
      Vector2 rootPosition;
      Vector2 omega;

      // Use this for initialization
      void Start()
      {
            position = rootPosition = transform.localPosition;
            rootPosition.x = rootPosition.x - border.x * 0.5f;
            rootPosition.y = rootPosition.y - border.y * 0.5f;
            omega = rootOmega;
      }

      // Update is called once per frame
      void Update()
      {
            position.x = rootPosition.x + (border.x * Handle.OscillateConsecutive(omega.x));
            position.y = rootPosition.y + (border.y * Handle.OscillateConsecutive(omega.y));
            transform.localPosition = position;

            omega += speed;
      }
}
