/// <summary>
/// Defines an icon control with a settable icon id, a button content and a selectable flag.
/// </summary>
public interface syvelinIGui3dEveIconProController : syvelinIGui3dBaseController
{
  void Update();
  IconTexture icons { get; set; }
  syvelinIGui3dButtonProController content { get; }
  int iconID { get; set; }
  void setIconState(bool isActive);
  bool isSelectable { get; set; }
}
