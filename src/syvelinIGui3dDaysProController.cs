/// <summary>
/// Day selector with an int bitmask of days, selection-behavior flags, per-day pro buttons and a
/// change callback.
/// </summary>
public interface syvelinIGui3dDaysProController : syvelinIGui3dBaseController
{
	int maskDays
	{
		get;
		set;
	}

	bool toggle
	{
		get;
		set;
	}

	bool multiSelection
	{
		get;
		set;
	}

	bool alwaysOneSelected
	{
		get;
		set;
	}

	syvelinIGui3dButtonProController[] days
	{
		get;
	}
	
	void Update();

	syvelinGui3dDaysProControllerEvent onChangeCallback
	{
		get;
		set;
	}
};
