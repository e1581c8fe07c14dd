/// <summary>
/// Dimmer contract with on and off buttons, an intensity slider and a byte selected switch.
/// Callbacks report switch changes, intensity changes and the end of an intensity change.
/// </summary>
public interface syvelinIGui3dDimmerController : syvelinIGui3dBaseController
{
	syvelinIGui3dButtonController	switchOn
	{
		get;
	}
	
	syvelinIGui3dButtonController	switchOff
	{
		get;
	}
	
	syvelinIGui3dSliderController	intensity
	{
		get;
	}
	
	syvelinDimmerSwitchOnChangedCallback	onSwitchChanged
	{
		get; set;
	}
	
	syvelinDimmerOnIntensityChangedCallback onIntensityChanged
	{
		get; set;
	}
	
	syvelinDimmerOnIntensityChangedEndCallback onIntensityChangedEnd
	{
		get; set;
	}
	
	byte selectedSwitch
	{
		get; set;
	}
	
	void Update();
};
