/*
 * Event passing the sending color controller and its new color.
 */
using UnityEngine;

public delegate void syvelinGui3dColorProEvent(syvelinIGui3dColorProController sender, Color color);
