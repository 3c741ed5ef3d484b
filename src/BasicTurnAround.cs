/*
 * Spins the object about its z axis each frame by speed degrees, then adds force to speed. It
 * stops for good once speed reaches or crosses zero from the side it started on.
 */
using UnityEngine;

public class BasicTurnAround : MonoBehaviour
{

    public float speed;
    public float force;
    bool speedIsPlus;
    bool running = true;

    private void Awake()
    {
        // A zero speed counts as not plus, so it stops after one frame unless force is negative.
        if (speed > 0)
        {
            speedIsPlus = true;
        }
    }

    void Update()
    {
        if (running)
        {
            transform.Rotate(0, 0, speed);
            speed += force;
            if (speedIsPlus)
            {
                if (speed <= 0)
                {
                    running = false;
                }
            }
            else
            {
                if (speed >= 0)
                {
                    running = false;
                }
            }
        }
    }
}
