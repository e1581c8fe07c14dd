/// <summary>
/// Defines a row holding a string value that GetValue reads and SetValue writes.
/// </summary>
public interface syvelinIGui3dEveRowInfoProController : syvelinIGui3dBaseController
{
  string GetValue();
  void SetValue(string newValue);
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  syvelinGui3dEveRowProController baseItemRow { get; }
}
