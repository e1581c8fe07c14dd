/*
 * Defines a row that takes a Color through SetColor, has an Update call, and reports value
 * changes.
 */
using UnityEngine;

public interface syvelinIGui3dEveRowInfoColorProController : syvelinIGui3dBaseController
{
  void Update();
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  void SetColor(Color newColor);
  syvelinGui3dEveRowInfoColorProEvent onValueChangeCallback { get; set; }
  syvelinGui3dEveRowProController baseItemRow { get; }
}
