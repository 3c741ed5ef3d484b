/*
 * Callback type that is handed a Unity 2D position when invoked.
 */
using UnityEngine;

public delegate void FollowPosition(Vector2 position);
