/// <summary>
/// Defines a titled list with an icon, a bar height and a back callback. Animate takes a show flag,
/// and separate callbacks report the end of an animation and the end of a hide. RemoveAllItems
/// defaults destroy to true.
/// </summary>
public interface syvelinIGui3dEveRowListProController : syvelinIGui3dBaseController
{
  void AddItem(syvelinIGui3dBaseController item);
  void RemoveAllItems(bool destroy = true);
  void Animate(bool show);
  void Hide();
  syvelinIGui3dListProController list { get; set; }
  syvelinGui3dMesh icon { get; set; }
  string titleList { get; set; }
  float barHeight { get; }
  syvelinGui3dEveBackBarProEvent onBackCallback { get; set; }
  syvelinGui3dEveRowListEndAnimationProEvent onEndAnimation { get; set; }
  syvelinGui3dEveRowListEndAnimationProEvent onEndHide { get; set; }
}
