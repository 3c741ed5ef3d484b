/*
 * Each Awake overwrites main, so the latest awakened instance is shared.
 */
using UnityEngine;

/// <summary>
/// Shared colours.
/// </summary>
public class ColorController : MonoBehaviour
{
    public static ColorController main;

    public Color colorDark;

    void Awake()
    {
        main = this;
    }
}
