/// <summary>
/// Defines a showable list of controllers; RemoveAllItems defaults its destroy flag to true.
/// </summary>
public interface syvelinIGui3dEveMainListProController : syvelinIGui3dBaseController
{
  void Show();
  void Hide();
  void AddItem(syvelinIGui3dBaseController item);
  void RemoveAllItems(bool destroy = true);
  int ChildCount { get; }
  int lastIconClicked { get; set; }
}
