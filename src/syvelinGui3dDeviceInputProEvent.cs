/*
 * Pointer event passing the sender, a pixel position and a pixel delta.
 */
using UnityEngine;

public delegate void syvelinGui3dDeviceInputProEvent(syvelinIGui3dDeviceInputProController sender, Vector2 pixelPosition, Vector2 pixelDeltaPosition);
