/// <summary>
/// Bar exposing left, center and right buttons on top of a base controller.
/// </summary>
public interface syvelinIGui3dBarController : syvelinIGui3dBaseController
{
	syvelinIGui3dButtonController	left
	{
		get;
	}
	
	syvelinIGui3dButtonController	center
	{
		get;
	}
	
	syvelinIGui3dButtonController	right
	{
		get;
	}
};
