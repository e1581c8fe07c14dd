/*
 * Defines a row wrapping a syvelinGui3dEveRowProController that takes a Color32 color, returns a
 * Color32 from getBrightness and exposes a read-only switch value. It raises callbacks for pop-up
 * click, brightness change and switch change.
 */
using UnityEngine;

public interface syvelinIGui3dEveRGBRowProController : syvelinIGui3dBaseController
{
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  syvelinGui3dEveRowProController baseItemRow { get; }
  void setColor(Color32 color);
  Color32 getBrightness();
  void setPopUpIcon(Texture2D texture, Color32 color, Vector2 textureOffset, Vector2 textureSize);
  syvelinGui3dEveRGBRowProEvent onColorPopUpClick { get; set; }
  syvelinGui3dEveRGBRowProEvent onBrightnessValueChange { get; set; }
  syvelinGui3dEveRGBRowProEvent onSwitchChangeValue { get; set; }
  bool SwitchValue { get; }
}
