/*
 * Declares handler signatures for a 3d item: layer changes pass the previous layer, size changes
 * the new and previous sizes, and the rest a screen size, a gesture, a transparency or a show or
 * interactive flag.
 */
using UnityEngine;

//
//  Callbacks of a 3d item (syvelinIGui3dItem)
//
public delegate void syvelinOnLayerChangedCallback(GameObject oObj, int previousLayer);
public delegate void syvelinOnSizeChangedCallback(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize);
public delegate void syvelinOnObjectCallback(syvelinIGui3dItem oObj);
public delegate void syvelinOnScreenChangedCallback(float width, float height);
public delegate void syvelinOnGestureCallback(syvelinIGui3dItem oObj, msGesture eGesture);
public delegate void syvelinOnTransparencyCallback(float transparency);
public delegate void syvelinOnShowCallback(syvelinIGui3dItem oObj, bool bShow);
public delegate void syvelinOnInteractiveCallback(syvelinIGui3dItem oObj, bool bInteractive);
