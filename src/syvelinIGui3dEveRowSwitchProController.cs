/// <summary>
/// Defines a switch row holding a boolean value, with a value-change callback and row flags.
/// </summary>
public interface syvelinIGui3dEveRowSwitchProController : syvelinIGui3dBaseController
{
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  bool GetValue();
  void SetValue(bool newValue);
  syvelinGui3dEveRowSwitchProEvent onValueChangeCallback { get; set; }
  syvelinGui3dEveRowProController baseItemRow { get; }
}
