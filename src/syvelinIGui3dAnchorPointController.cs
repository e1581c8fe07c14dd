/// <summary>
/// Anchor point that links a node and another anchor as its source.
/// </summary>
public interface syvelinIGui3dAnchorPointController : syvelinIGui3dBaseController
{
	syvelinIGui3dNodeController	node
	{
		get;
		set;
	}
	
	syvelinIGui3dAnchorPointController	anchorSource
	{
		get;
		set;
	}
};
