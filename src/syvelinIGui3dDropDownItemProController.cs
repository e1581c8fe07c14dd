/// <summary>
/// Drop-down item with a pro button icon and a line flag.
/// </summary>
public interface syvelinIGui3dDropDownItemProController : syvelinIGui3dBaseController
{
	syvelinIGui3dButtonProController	icon
	{
		get;
	}
	
	bool							line
	{
		get; set;
	}

	void Update();
};
