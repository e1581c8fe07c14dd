/*
 * Defines an image with a letterbox flag, background and image colors, a scale and a texture.
 */
using UnityEngine;

public interface syvelinIGui3dImageProController : syvelinIGui3dBaseController
{
  bool letterBox { get; set; }
  Color backgroundColor { get; set; }
  Color imageColor { get; set; }
  Vector3 imageScale { get; set; }
  Texture2D image { get; set; }
}
