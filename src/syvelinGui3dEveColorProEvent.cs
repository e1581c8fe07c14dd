/*
 * Event passing the RGB controller that sent it and its new color.
 */
using UnityEngine;

public delegate void syvelinGui3dEveColorProEvent(syvelinIGui3dEveRGBProController sender, Color color);
