/*
 * Event passing the sender, a preset id and that preset's color.
 */
using UnityEngine;

public delegate void syvelinGui3dColorProPresetEvent(syvelinIGui3dColorProController sender, int id, Color color);
