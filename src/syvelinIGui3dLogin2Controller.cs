/// <summary>
/// Manages login items that are added from syvelinLogin2ItemProperties and removed by name, with
/// RemoveLogin returning a bool. It exposes the current and previous logins, a shared item view, a
/// title bar with a settable mode, and a favorite setter. Callbacks cover add, remove, change,
/// favorite, and login start and stop.
/// </summary>
public interface syvelinIGui3dLogin2Controller : syvelinIGui3dBaseController
{
  syvelinIGui3dLogin2ItemViewController sharedItemView { get; }
  syvelinIGui3dLogin2ItemController currentLogin { get; }
  syvelinIGui3dLogin2ItemController previousLogin { get; }
  syvelinIGui3dBarController titleBar { get; }
  void SetTitleBarMode(ELogin2TitelBarMode eMode);
  void SetLoginFavorite(syvelinIGui3dLogin2ItemController oItem);
  syvelinIGui3dLogin2ItemController AddLogin(syvelinLogin2ItemProperties itemProperties);
  bool RemoveLogin(string name);
  syvelinLogin2OnCallback onAddCallback { get; set; }
  syvelinLogin2OnCallback onRemoveCallback { get; set; }
  syvelinLogin2OnChangedCallback onChangedCallback { get; set; }
  syvelinLogin2OnCallback onFavoriteCallback { get; set; }
  syvelinLogin2OnCallback onStartLoginCallback { get; set; }
  syvelinLogin2OnCallback onStopLoginCallback { get; set; }
  void Update();
}
