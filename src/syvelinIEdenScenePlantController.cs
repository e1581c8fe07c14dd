/// <summary>
/// Plant scene contract. StartBuild takes a client, a database path and a user, and StopBuild ends
/// the build. Frames pass through DispatchData, and values can be refreshed, paused or given a
/// state mode. Callbacks report navigator changes, build start and end, and logout.
/// </summary>
public interface syvelinIEdenScenePlantController
{
	syvelinEdenScenePlantController.PtrOnNavigatorChangeCallback	onNavigatorChangeCallback
	{
		get; set;
	}

	syvelinEdenScenePlantController.PtrOnStartBuildCallback			onStartBuildCallback
	{
		get; set;
	}

	syvelinEdenScenePlantController.PtrOnEndBuildCallback			onEndBuildCallback
	{
		get; set;
	}

	syvelinEdenScenePlantController.PtrOnLogoutCallback				onLogoutCallback
	{
		get; set;
	}
	


	void							StartBuild(syvelinIEdenClientController client, string strDbPath, string strUser);
	void							StopBuild();
	void							DispatchData(syvelin.Eden.IFrame iFrame);
	void							RefreshValues();
	void							Pause(bool bPause);
	void							SetStateMode(string strMode);
};
