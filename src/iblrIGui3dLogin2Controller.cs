//
// Delegates
//
public delegate void syvelinLogin2ItemOnLoginCallback(syvelinIGui3dLogin2ItemController oItem);
/// <summary>
/// Receives the controller that raised the event together with the affected item, so one handler
/// can serve several controllers; in this interface it is used only for onRemoveCallback.
/// </summary>
public delegate void syvelinLogin2OnCallback(syvelinIGui3dLogin2Controller sender, syvelinIGui3dLogin2ItemController item);
/// <summary>
/// Adds the item's earlier properties as a third argument, and the create, edit and change
/// callbacks all share this signature.
/// </summary>
public delegate void syvelinLogin2OnChangedCallback(syvelinIGui3dLogin2Controller sender, syvelinIGui3dLogin2ItemController item, syvelinLogin2ItemProperties oldProperties);

public interface iblrIGui3dLogin2Controller : syvelinIGui3dBaseController
{
    void Update();

    void Add(syvelinLogin2ItemProperties properties);
    void RemoveCurrent();

    void Next();
    void Previous();

    syvelinIGui3dLogin2ItemController GetLogin(int index);
    syvelinIGui3dLogin2ItemController currentLogin { get; set; }
    int loginsCount { get; }
    /// <summary>
    /// The current selection can be set either by index or by item, through the settable
    /// currentLoginIndex and currentLogin.
    /// </summary>
    int currentLoginIndex { get; set; }
    bool canNext { get; }
    bool canPrevious { get; }

    // Gui Parameters
    bool toolbarBehaivor { get; set; }

    syvelinLogin2OnChangedCallback onCreateCallback { get; set; }
    syvelinLogin2OnChangedCallback onEditCallback { get; set; }
    syvelinLogin2OnChangedCallback onChangeCallback { get; set; }
    syvelinLogin2ItemOnLoginCallback onLoginCallback { get; set; }
    syvelinLogin2OnCallback onRemoveCallback { get; set; }
}
