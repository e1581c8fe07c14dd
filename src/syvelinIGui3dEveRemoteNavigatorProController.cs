/*
 * Defines a navigator with a read-only joystick image, a settable last command, and time and
 * function-button setters for each msNavigatorCommand. Callbacks cover drag end, coroutine start
 * and commands.
 */
using UnityEngine;

public interface syvelinIGui3dEveRemoteNavigatorProController : syvelinIGui3dBaseController
{
  syvelinGui3dEveRemoteNavigatorEvent onEndDrag { get; set; }
  syvelinGui3dEveRemoteNavigatorCommandEvent onCoroutineStart { get; set; }
  syvelinGui3dEveRemoteNavigatorCommandEvent onCommandCallback { get; set; }
  syvelinIGui3dImageProController joystick { get; }
  void setCommandTime(float value, msNavigatorCommand command);
  float getCommandTime(msNavigatorCommand command);
  msNavigatorCommand lastCommand { get; set; }
  void setFunctionButton(Texture2D icon, Color32 color, msNavigatorCommand command);
}
