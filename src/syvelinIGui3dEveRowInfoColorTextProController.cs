/*
 * Defines a row whose color and text are set through SetColor and SetText, with a value-change
 * callback.
 */
using UnityEngine;

public interface syvelinIGui3dEveRowInfoColorTextProController : syvelinIGui3dBaseController
{
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  void SetColor(Color newColor);
  void SetText(string newText);
  syvelinGui3dEveRowInfoColorTextProEvent onValueChangeCallback { get; set; }
  syvelinGui3dEveRowProController baseItemRow { get; }
}
