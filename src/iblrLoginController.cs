//
// Delegates
//
public delegate void syvelinLoginOnPrevCallback(syvelinIGui3dLoginController oLogin);
public delegate void syvelinLoginOnNextCallback(syvelinIGui3dLoginController oLogin);
public delegate void syvelinLoginOnOkCallback(syvelinIGui3dLoginController oLogin);
public delegate void syvelinLoginOnCancelCallback(syvelinIGui3dLoginController oLogin);
/// <summary>
/// Passes the login's name, host, user and password as separate plain strings rather than as one
/// object.
/// </summary>
public delegate void syvelinLoginOnCreateLoginCallback(syvelinIGui3dLoginController oLogin, string name, string host, string user, string password);
/// <summary>
/// Takes changedName before name, so handlers get one extra string besides the four login fields
/// that create and delete pass.
/// </summary>
public delegate void syvelinLoginOnChangeLoginCallback(syvelinIGui3dLoginController oLogin, string changedName, string name, string host, string user, string password);
public delegate void syvelinLoginOnDeleteLoginCallback(syvelinIGui3dLoginController oLogin, string name, string host, string user, string password);
public delegate void syvelinLoginOnLostFocus(syvelinIGui3dLoginController oLogin);

/// <summary>
/// Unlike the Login2 interface, these events receive only the controller, or the controller plus
/// loose strings, and never an item object.
/// </summary>
public interface iblrLoginController : syvelinIGui3dBaseController
{
    //
    // Parameters
    //
    bool bEditMode { get; set; }
    bool bEmptyEngageOk { get; set; }

    /// <summary>
    /// The title and the two button captions are settable strings, so the caller supplies the text
    /// shown.
    /// </summary>
    string labelTitle { get; set; }
    string labelOk { get; set; }
    string labelCancel { get; set; }

    //
    // Events
    //
    syvelinLoginOnPrevCallback onPrevCallback { get; set; }
    syvelinLoginOnNextCallback onNextCallback { get; set; }
    syvelinLoginOnOkCallback onOkCallback { get; set; }
    syvelinLoginOnCancelCallback onCancelCallback { get; set; }
    syvelinLoginOnCreateLoginCallback onCreateCallback { get; set; }
    syvelinLoginOnChangeLoginCallback onChangeCallback { get; set; }
    syvelinLoginOnDeleteLoginCallback onDeleteCallback { get; set; }
    syvelinLoginOnLostFocus onLostFocus { get; set; }
}
