/// <summary>
/// Defines one login entry that holds its properties and its parent login controller. It has slide,
/// favorite and edit buttons, a way to exit edit mode, and a login callback.
/// </summary>
public interface syvelinIGui3dLogin2ItemController : syvelinIGui3dBaseController
{
  syvelinLogin2ItemProperties properties { get; set; }
  syvelinIGui3dLogin2Controller loginItem { get; set; }
  bool isInEditMode { get; }
  syvelinIGui3dButtonController slideItem { get; }
  syvelinIGui3dButtonController favoriteItem { get; }
  syvelinIGui3dButtonController editItem { get; }
  syvelinLogin2ItemOnLoginCallback onLoginCallback { get; set; }
  void ExitFromEditMode();
}
