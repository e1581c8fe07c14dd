/// <summary>
/// Defines a pulse row holding a boolean value, with separate callbacks for row click and value
/// change.
/// </summary>
public interface syvelinIGui3dEveRowPulseProController : syvelinIGui3dBaseController
{
  void Update();
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  bool GetValue();
  void SetValue(bool newValue);
  syvelinGui3dEveRowProEvent onClickedCallback { get; set; }
  syvelinGui3dEveRowPulseProEvent onValueChangeCallback { get; set; }
  syvelinGui3dEveRowProController baseItemRow { get; }
}
