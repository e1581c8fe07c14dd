/// <summary>
/// Summarizes an event by an int day mask and byte hours and minutes. It has a disable flag, a
/// value button, and callbacks for editing time, value and state.
/// </summary>
public interface syvelinIGui3dEventSummaryProController : syvelinIGui3dBaseController
{
  syvelinIGui3dButtonProController valueController { get; }
  int maskDays { get; set; }
  byte hours { get; set; }
  byte minutes { get; set; }
  bool disable { get; set; }
  void Update();
  syvelinGui3dEventSummaryProControllerEvent onEditTimeCallback { get; set; }
  syvelinGui3dEventSummaryProControllerEvent onEditValueCallback { get; set; }
  syvelinGui3dEventSummaryProControllerEvent onStateCallback { get; set; }
}
