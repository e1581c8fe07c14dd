/// <summary>
/// Adds no members to syvelinIGui3dBaseController.
/// </summary>
public interface syvelinIGui3dBackgroundController : syvelinIGui3dBaseController
{
};
