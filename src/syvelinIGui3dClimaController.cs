/// <summary>
/// Climate panel contract. It groups buttons for temperature, humidity, the week set point and work
/// status; tuners for set point, speed and weekly set point; and button boxes for season, fan speed
/// and mode.
/// </summary>
public interface syvelinIGui3dClimaController : syvelinIGui3dBaseController
{
	syvelinIGui3dButtonController	temperature
	{
		get;
	}
	
	syvelinIGui3dButtonController	humidity
	{
		get;
	}
	
	syvelinIGui3dTunerController	setPoint
	{
		get;
	}
	
	syvelinIGui3dTunerController	speedPoint
	{
		get;
	}
	
	syvelinIGui3dButtonController	setPointWeekButton
	{
		get;
	}
	
	syvelinIGui3dTunerWeekController setPointWeek
	{
		get;
	}
	
	syvelinIGui3dButtonsBoxController			season
	{
		get;
	}
	
	syvelinIGui3dButtonsBoxController			fanSpeed
	{
		get;
	}
	
	syvelinIGui3dButtonsBoxController			mode
	{
		get;
	}
	
	syvelinIGui3dButtonController				workStatus
	{
		get;
	}

	void Update();
};
