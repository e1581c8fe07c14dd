public interface syvelinIGui3dLoginProController : syvelinIGui3dBaseController
{
    /// <summary>
    /// Remove login from database
    /// </summary>
    /// <param name="connectionName"> login name to remove </param>
    /// <returns> return true if login exist in database and deleted </returns>
    bool RemoveLogin(string connectionName);
    /// <summary>
    /// Save login to database
    /// </summary>
    /// <param name="login"> login to save </param>
    string AddLogin(syvelinGui3dLoginProController.Login login);

    //
    //  Events
    //
    syvelinGui3dLoginProEvent onConnectLoginCallback { get; set; }
    syvelinGui3dLoginProEvent onRemovedLoginCallback { get; set; }
    syvelinGui3dLoginProEvent onFavoriteCallback { get; set; }

    syvelinGui3dLoginProChangeEvent onChangeLoginCallback { get; set; }
}
