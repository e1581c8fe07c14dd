/// <summary>
/// Defines a lock row holding a boolean value and a settable password string, with a read-only lock
/// button and callbacks for value change and animation start.
/// </summary>
public interface syvelinIGui3dEveRowLockProController : syvelinIGui3dBaseController
{
  void Update();
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  syvelinGui3dEveRowLockProEvent onValueChangeCallback { get; set; }
  syvelinGui3dEveRowLockProEvent onStartAnimationCallback { get; set; }
  syvelinGui3dEveRowProController baseItemRow { get; }
  string password { get; set; }
  bool GetValue();
  void SetValue(bool value);
  syvelinIGui3dButtonProController lockButton { get; }
}
