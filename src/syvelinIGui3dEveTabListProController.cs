/// <summary>
/// Defines an animated list of controllers; RemoveAllItems defaults destroy to true.
/// </summary>
public interface syvelinIGui3dEveTabListProController : syvelinIGui3dBaseController
{
  void AddItem(syvelinIGui3dBaseController item);
  void RemoveAllItems(bool destroy = true);
  void Animate(bool show);
  void Hide();
  syvelinIGui3dListProController list { get; set; }
}
