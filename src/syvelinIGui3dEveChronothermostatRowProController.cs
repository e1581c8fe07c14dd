/*
 * Defines a row wrapping a syvelinGui3dEveRowProController that holds one boolean value. It has
 * feedback-bar and submenu-arrow flags and raises callbacks on value change and pop-up click.
 */
using UnityEngine;

public interface syvelinIGui3dEveChronothermostatRowProController : syvelinIGui3dBaseController
{
  syvelinGui3dEveRowProController baseItemRow { get; }
  void setPopUpIcon(Texture2D texture, Color32 color, Vector2 textureOffset, Vector2 textureSize);
  syvelinGui3dEveChronothermostatRowProEvent onValueChangeCallback { get; set; }
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  void setValue(bool value);
  bool getValue();
  syvelinGui3dEveChronothermostatRowProEvent onChronothermostatPopUpClick { get; set; }
}
