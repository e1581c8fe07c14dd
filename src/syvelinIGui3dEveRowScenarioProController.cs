/// <summary>
/// Defines a scenario row holding a boolean value, with a read-only scenario button and callbacks
/// for value change and animation start.
/// </summary>
public interface syvelinIGui3dEveRowScenarioProController : syvelinIGui3dBaseController
{
  void Update();
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  syvelinGui3dEveRowScenarioProEvent onValueChangeCallback { get; set; }
  syvelinGui3dEveRowScenarioProEvent animationStartChangeCallback { get; set; }
  bool GetValue();
  void SetValue(bool Newvalue);
  syvelinIGui3dButtonProController scenario { get; }
  syvelinGui3dEveRowProController baseItemRow { get; }
}
