/*
 * Defines a row wrapping a syvelinGui3dEveRowProController with a pop-up icon, a submenu-arrow
 * flag and a pop-up click callback.
 */
using UnityEngine;

public interface syvelinIGui3dEveRemoteControlRowProController : syvelinIGui3dBaseController
{
  syvelinGui3dEveRowProController baseItemRow { get; }
  void setPopUpIcon(Texture2D texture, Color32 color, Vector2 textureOffset, Vector2 textureSize);
  syvelinGui3dEveRemoteControlRowProEvent onRemoteControlPopUpClick { get; set; }
  bool isArrowSubMenuVisible { get; set; }
}
