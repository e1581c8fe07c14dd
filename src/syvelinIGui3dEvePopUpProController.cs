/*
 * Defines a pop-up over a read-only list, with a title, an icon given by texture, color, size and
 * offset, and a close callback.
 */
using UnityEngine;

public interface syvelinIGui3dEvePopUpProController : syvelinIGui3dBaseController
{
  Texture2D iconTexture { get; set; }
  Color32 iconColor { get; set; }
  Vector2 iconTextureSize { get; set; }
  Vector2 iconTextureOffset { get; set; }
  string title { get; set; }
  syvelinIGui3dListProController list { get; }
  syvelinGui3dEvePopUpProEvent onClosePopUp { get; set; }
  bool oneItem { get; set; }
}
