/*
 * Event passing the RGB sender, a preset id and the preset's color.
 */
using UnityEngine;

public delegate void syvelinGui3dEveColorProPresetEvent(syvelinIGui3dEveRGBProController sender, int id, Color color);
