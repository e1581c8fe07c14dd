/// <summary>
/// Defines a login form with text fields for name, host, user and password, and buttons for ok,
/// cancel, previous and next, each button having a matching callback. Logins are added from four
/// strings, the current one is read back through four out parameters, and loginIndex is settable.
/// Further callbacks report creating, deleting and changing a login.
/// </summary>
public interface syvelinIGui3dLoginController : syvelinIGui3dBaseController
{
  syvelinIGui3dTextController textName { get; }
  syvelinIGui3dTextController textHost { get; }
  syvelinIGui3dTextController textUser { get; }
  syvelinIGui3dTextController textPassword { get; }
  syvelinIGui3dButtonController btnOk { get; }
  syvelinIGui3dButtonController btnCancel { get; }
  syvelinIGui3dButtonController btnPrev { get; }
  syvelinIGui3dButtonController btnNext { get; }
  syvelinLoginOnCancelCallback onCancelCallback { get; set; }
  syvelinLoginOnOkCallback onOkCallback { get; set; }
  syvelinLoginOnPrevCallback onPrevCallback { get; set; }
  syvelinLoginOnNextCallback onNextCallback { get; set; }
  syvelinLoginOnCreateLoginCallback onCreateLoginCallback { get; set; }
  syvelinLoginOnDeleteLoginCallback onDeleteLoginCallback { get; set; }
  syvelinLoginOnChangeLoginCallback onChangeLoginCallback { get; set; }
  int loginIndex { get; set; }
  void AddLogin(string strName, string strHost, string strUser, string strPassword);
  void GetCurrentLogin(out string strName, out string strHost, out string strUser, out string strPassword);
  void Update();
}
