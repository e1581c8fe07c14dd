/*
 * Defines a loader with a color, a message, a speed, and a seconds-based SetTimeout paired with a
 * timeout callback.
 */
using UnityEngine;

public interface syvelinIGui3dLoaderProController : syvelinIGui3dBaseController
{
  Color color { get; set; }
  string message { get; set; }
  float speed { get; set; }
  void SetTimeout(float seconds);
  void Update();
  syvelinGui3dLoaderProControllerEvent onTimeoutCallback { get; set; }
}
