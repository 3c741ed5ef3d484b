using UnityEngine;

/// <summary>
/// Closes the popup it sits on.
/// </summary>
public class EscapeController : MonoBehaviour
{
    public void Escape()
    {
        PopupController.Escape();
    }
}
