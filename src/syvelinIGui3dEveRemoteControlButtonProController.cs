/// <summary>
/// Defines a button with a read-only image icon, a settable minimum width and a click callback.
/// </summary>
public interface syvelinIGui3dEveRemoteControlButtonProController : syvelinIGui3dBaseController
{
  syvelinIGui3dImageProController icon { get; }
  int ID { get; set; }
  syvelinGui3dEveRemoteControlButtonProEvent onClickedCallback { get; set; }
  float minWidth { get; set; }
}
