public interface IMyItemController : syvelinIGui3dBaseController
{
	//
	// base
	//
	bool		isFeedbackBarVisible
	{
		get; set;
	}

	//
	// text controller
	//
	string		label
	{
		get; set;
	}//label

	void		Update();

};
