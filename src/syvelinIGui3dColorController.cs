/*
 * Color picker with white and black buttons, color get and set, and callbacks for up, down and
 * general changes.
 */
using UnityEngine;

public interface syvelinIGui3dColorController : syvelinIGui3dBaseController
{
	syvelinColorOnChangeCallback	onChangeUpCallback
	{
		get;
		set;
	}

	syvelinColorOnChangeCallback	onChangeDownCallback
	{
		get;
		set;	
	}

	syvelinColorOnChangeCallback	onChangeCallback
	{
		get;
		set;
	}

	syvelinIGui3dButtonController	white
	{
		get;
	}
	
	syvelinIGui3dButtonController	black
	{
		get;
	}
	
	Color	GetColor();
	
	void	SetColor(Color color);
	
	void	Update();
};
