using UnityEngine;

/// <summary>
/// Prize wheel of eight equal sectors: it turns at a random speed that slows to a stop, then sends
/// the sector under the pointer.
/// </summary>
public class LuckyWheel : MonoBehaviour
{
    public SendLuckyResult result;

    /// <summary>
    /// Speed lost each frame.
    /// </summary>
    public float force = 0.2f;

    float speed;

    bool wheeling;

    public void Spin()
    {
        speed = Random.Range(15f, 30f);
        wheeling = true;
    }

    public bool IsWheeling()
    {
        return wheeling;
    }

    void Update()
    {
        if (wheeling)
        {
            transform.Rotate(0, 0, speed);
            speed -= force;
            if (speed <= 0)
            {
                wheeling = false;
                result((byte)(transform.localRotation.eulerAngles.z / 45 % 8));
            }
        }
    }
}
