/// <summary>
/// Exposes a main button, a timer notification button and Update.
/// </summary>
public interface syvelinIGui3dEveItemProController : syvelinIGui3dBaseController
{
  syvelinIGui3dButtonProController mainButton { get; }
  syvelinIGui3dButtonProController timerNotificationButton { get; }
  void Update();
}
