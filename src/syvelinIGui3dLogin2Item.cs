/// <summary>
/// Gives read-only access to the controller of a login2 item.
/// </summary>
public interface syvelinIGui3dLogin2Item
{
	syvelinIGui3dLogin2ItemController syvelinController { get; }
}
