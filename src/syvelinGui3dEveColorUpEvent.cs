/*
 * Up event passing the RGB controller that sent it and a color.
 */
using UnityEngine;

public delegate void syvelinGui3dEveColorUpEvent(syvelinIGui3dEveRGBProController sender, Color color);
