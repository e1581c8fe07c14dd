/// <summary>
/// Defines a tuner row whose value is written as a string but read back as a float, within a
/// settable minimum, maximum and increment. The digit count and measurement unit are settable, and
/// the plus and minus buttons each report mouse down and mouse up separately.
/// </summary>
public interface syvelinIGui3dEveRowTunerProController : syvelinIGui3dBaseController
{
  void SetValue(string value);
  float GetValue();
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  syvelinGui3dEveRowTunerProEvent onValueChangeCallback { get; set; }
  syvelinGui3dEvePlusTunerProEvent onMouseDownPlusCallback { get; set; }
  syvelinGui3dEvePlusTunerProEvent onMouseUpPlusCallback { get; set; }
  syvelinGui3dEveMinusTunerProEvent onMouseDownMinusCallback { get; set; }
  syvelinGui3dEveMinusTunerProEvent onMouseUpMinusCallback { get; set; }
  syvelinIGui3dMeshText textValue { get; }
  int numberOfDigit { get; set; }
  float maxValue { get; set; }
  float minValue { get; set; }
  float increment { get; set; }
  string measurementUnit { get; set; }
  syvelinGui3dEveRowProController baseItemRow { get; }
}
