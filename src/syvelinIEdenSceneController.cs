/// <summary>
/// Scene exposing the login and client controllers, an auto-connect flag and methods to connect and
/// build.
/// </summary>
public interface syvelinIEdenSceneController
{
	syvelinIGui3dLogin2Controller		login
	{
		get;
	}
	
	syvelinIEdenClientController		client
	{
		get;
	}

	bool							autoConnect
	{
		get; set;
	}

	void ConnectFirstFavoriteLogin();
	void BuildDemoScene();
};
