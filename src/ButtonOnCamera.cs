using UnityEngine;

/// <summary>
/// A level button on the map, tapped through the camera.
/// </summary>
public class ButtonOnCamera : MonoBehaviour
{
    public SpriteRenderer[] stars;

    public Event onClick;

    void OnMouseUpAsButton()
    {
        if (onClick != null)
        {
            onClick();
        }
    }
}
