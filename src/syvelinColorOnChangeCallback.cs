/*
 * Callback receiving the new Color when a color changes.
 */
using UnityEngine;

public delegate void syvelinColorOnChangeCallback(Color color);
