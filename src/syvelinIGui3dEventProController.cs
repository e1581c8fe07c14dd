/// <summary>
/// Defines a timed event editor with a title bar, days and a numeric pad. Time is kept as byte
/// hours and minutes plus an int day mask.
/// </summary>
public interface syvelinIGui3dEventProController : syvelinIGui3dBaseController
{
  syvelinIGui3dTitleBarProController titleBar { get; }
  syvelinIGui3dDaysProController days { get; }
  syvelinIGui3dNumericPadProController numericPad { get; }
  int maskDays { get; set; }
  byte hours { get; set; }
  byte minutes { get; set; }
  void SetNowDateTime();
  void Update();
  syvelinGui3dEventProControllerEvent onBackCallback { get; set; }
  syvelinGui3dEventProControllerEvent onDeleteCallback { get; set; }
}
