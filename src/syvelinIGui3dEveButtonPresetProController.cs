/// <summary>
/// Defines a preset button with a settable label, toggle, selected, disable and long-down flags, a
/// Draw call and a shade alpha. Down, long-down, click, lost-click, up, select and disable each
/// have their own settable callback, and graphic state uses a separate callback type.
/// </summary>
public interface syvelinIGui3dEveButtonPresetProController : syvelinIGui3dBaseController
{
  string label { get; set; }
  bool toggle { get; set; }
  bool selected { get; set; }
  bool disable { get; set; }
  bool longDown { get; set; }
  void Draw();
  syvelinGui3dButtonPresetProEvent onDownCallback { get; set; }
  syvelinGui3dButtonPresetProEvent onLongDownCallback { get; set; }
  syvelinGui3dButtonPresetProEvent onClickedCallback { get; set; }
  syvelinGui3dButtonPresetProEvent onLostClickCallback { get; set; }
  syvelinGui3dButtonPresetProEvent onUpCallback { get; set; }
  syvelinGui3dButtonPresetProEvent onSelectCallback { get; set; }
  syvelinGui3dButtonPresetProEvent onDisableCallback { get; set; }
  syvelinGui3dButtonPresetProGfxEvent onGfxStateCallback { get; set; }
  float shadeAlpha { get; set; }
}
