/// <summary>
/// Wraps a read-only drop-down in a row, with feedback-bar and submenu-arrow flags.
/// </summary>
public interface syvelinIGui3dEveRowDropDownProController : syvelinIGui3dBaseController
{
  syvelinIGui3dDropDownProController dropDown { get; }
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  syvelinGui3dEveRowProController baseItemRow { get; }
}
