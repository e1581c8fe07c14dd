/*
 * Defines a remote control built from a source entry and arrays of option names, icons and icon
 * colors, with an optional numeric pad. Per-command times and function buttons are keyed by
 * msNavigatorCommand.
 */
using UnityEngine;

public interface syvelinIGui3dEveRemoteControlProController : syvelinIGui3dBaseController
{
  void SetUpListChildren(string sourceName, Texture2D sourceIcon, Color32 sourceIconColor, string[] optionsName, Texture2D[] optionIcon, Color32[] optionIconColor, bool numericPad);
  syvelinGui3dEveRemoteControlProEvent onDownElementClick { get; set; }
  syvelinGui3dEveRemoteControlNumericPadProEvent onNumberCallback { get; set; }
  void setCommandTime(float value, msNavigatorCommand command);
  float getCommandTime(msNavigatorCommand command);
  void setFunctionButton(Texture2D texture, Color32 color, msNavigatorCommand command);
}
