/*
 * Defines a grid of preset buttons sized by byte column and row counts, with id lookup in both
 * directions.
 */
using UnityEngine;

public interface syvelinIGui3dEveButtonMatrixProController : syvelinIGui3dBaseController
{
  int count { get; }
  byte xCount { get; }
  byte yCount { get; }
  byte maxCount { get; }
  syvelinIGui3dEveButtonPresetProController GetButton(int id);
  int GetButtonID(syvelinIGui3dEveButtonPresetProController btn);
  void CreateMatrix(byte xCount, byte yCount);
  void BestFit(Vector3 maxSize);
}
