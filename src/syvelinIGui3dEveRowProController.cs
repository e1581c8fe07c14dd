/*
 * Defines the base row with a PercentualAreaRegion float, an overflow scale, row flags and a click
 * callback.
 */
using UnityEngine;

public interface syvelinIGui3dEveRowProController : syvelinIGui3dBaseController
{
  void Update();
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  float PercentualAreaRegion { get; set; }
  syvelinGui3dEveRowProEvent onClickedCallback { get; set; }
  Vector3 overflowScale { get; set; }
}
