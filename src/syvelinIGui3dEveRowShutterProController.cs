/// <summary>
/// Defines a shutter row whose value is an int read by GetValue and written by SetValue, with a
/// change callback.
/// </summary>
public interface syvelinIGui3dEveRowShutterProController : syvelinIGui3dBaseController
{
  void Update();
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  int GetValue();
  void SetValue(int newValue);
  syvelinGui3dEveRowShutterProEvent onValueChangeCallback { get; set; }
  syvelinGui3dEveRowProController baseItemRow { get; }
}
