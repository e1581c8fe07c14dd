/*
 * onAwake must run first, because it creates the client that Update reads events from. It sizes
 * the login panel to the camera's view, fills it with the stored accounts and ties the panel's
 * events to account storage and to start and stop. After that, Update drains the driver's queue
 * each frame. An opened connection requests the configuration into dbPath, a finished download
 * builds the plant from that file, and each frame goes to the plant.
 */
using UnityEngine;
using syvelin;
using syvelin.Eden;

//
//  The Eden scene: the login list (login2), the client that a started login connects, and the plant that the
//  downloaded configuration builds; Update takes the driver's events (state, download, frames)
//
public class syvelinEdenSceneController : syvelinIEdenSceneController
{
	private syvelinGui3dLogin2Controller		m_login = new syvelinGui3dLogin2Controller();
	private syvelinEdenClientController		m_client;
	private syvelinEdenScenePlantController	m_plant = new syvelinEdenScenePlantController();
	private syvelinAccounts					m_accounts = new syvelinAccounts();
	private bool							m_autoConnect;
	/// <summary>
	/// The user of the last started login, passed on to the plant when the configuration is parsed.
	/// </summary>
	private string							m_user = string.Empty;

	public syvelinIGui3dLogin2Controller login { get { return m_login; } }
	public syvelinIEdenClientController client { get { return m_client; } }
	public syvelinIEdenScenePlantController plant { get { return m_plant; } }
	public bool autoConnect { get { return m_autoConnect; } set { m_autoConnect = value; } }

	// the downloaded configuration
	private string dbPath { get { return Globals.DirectoryUserData + Globals.DirectorySeparatorChar + "plant.eden"; } }

	public void onAwake()
	{
		// The panel spans the camera's world view with z set to zero, so it stays flat and is
		// centred on screen.
		GameObject _object = syvelin.Unity.Gui.System.CreateObject();
		_object.name = "login";
		m_login.onAwake(_object);
		Vector3 _size = syvelinGui3dSystem.mainCamera.worldViewDelta;
		_size.z = 0;
		m_login.item.size = _size;
		m_login.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
		m_accounts.LoadStorage();
		// Favourite accounts are added before the full list, so they come first in the panel.
		foreach (syvelinIAccount _account in m_accounts.favoriteAccounts) add_login(_account);
		foreach (syvelinIAccount _account in m_accounts.accounts) add_login(_account);
		// The panel's ipAddress field carries the account's host, which LoginStart resolves.
		m_login.onStartLoginCallback += (sender, item) => start(item.properties.name, item.properties.ipAddress, item.properties.userName, item.properties.password);
		// A stop without an item does nothing.
		m_login.onStopLoginCallback += (sender, item) => { if (item != null) stop(); };
		// A new login is stored as a change from an empty account.
		m_login.onAddCallback += (sender, item) => m_accounts.ChangeStorage(account(new syvelinLogin2ItemProperties()), account(item.properties));
		m_login.onChangedCallback += (sender, item, oldProperties) => m_accounts.ChangeStorage(account(oldProperties), account(item.properties));
		// Removal and the favourite flag are keyed by the login's name.
		m_login.onRemoveCallback += (sender, item) => m_accounts.RemoveStorage(item.properties.name);
		m_login.onFavoriteCallback += (sender, item) => m_accounts.SetFavoriteStorage(item.properties.name);

		m_client = new syvelinEdenClientController();
		// Logs the host name together with the address it resolved to.
		m_client.onResolveIP += (sender, ip) => syvelin.Console.WriteLine(sender.logPrefix + sender.beginAddress + " is " + ip);
	}

	public void onStart()
	{
		// With autoConnect off, connecting waits for the user or a call to
		// ConnectFirstFavoriteLogin.
		if (m_autoConnect) ConnectFirstFavoriteLogin();
	}

	public void onDestroy()
	{
		stop();
	}

	public void ConnectFirstFavoriteLogin()
	{
		// Without favourites nothing starts; otherwise only the first favourite is used.
		if (m_accounts.favoriteAccounts.Count == 0) return;
		syvelinIAccount _account = m_accounts.favoriteAccounts[0];
		start(_account.name, _account.host, _account.user, _account.password);
	}

	// the plant of the configuration downloaded last
	public void BuildDemoScene()
	{
		m_plant.StartBuild(m_client, dbPath, m_user);
	}

	public void Update()
	{
		// Takes every queued event in one frame, until the driver returns null.
		for (IEdenEvent _event = m_client.driver.DequeueEvent(); _event != null; _event = m_client.driver.DequeueEvent())
		{
			switch (_event.eType)
			{
				case EdenEvent.EType.Completed:
					// Any state other than Opened is logged with its data and shows the error
					// colour.
					if (_event.eventCompleted.eState == TcpClient.EState.Opened)
					{
						status(m_client.colorDownload, "connected");
						// Once connected, the login panel is hidden and the configuration download
						// is requested into dbPath.
						m_login.item.isActive = false;
						m_client.driver.QueryDownloadConfiguration(dbPath, string.Empty);
					}
					else status(m_client.colorError, _event.eventCompleted.eState + "," + _event.eventCompleted.data);
					break;
				case EdenEvent.EType.DownloadConfiguration:
					syvelin.Eden.TcpClientEve.IDownloadConfiguration _download = _event.eventDownloadConfiguration.downloadData;
					// Progress 0.425 logs "loading 42 %", because the cast to int truncates. An
					// error ends the report before isEnd is checked.
					if (_download.error != EError.None) status(m_client.colorError, _download.errorInfo);
					else if (!_download.isEnd) syvelin.Console.WriteLine(m_client.logPrefix + "loading " + (int)(_download.percentage * 100f) + " %");
					else
					{
						status(m_client.colorOk, "configuration loaded");
						// The plant is built only once the whole configuration has arrived.
						BuildDemoScene();
					}
					break;
				case EdenEvent.EType.Frame:
					m_plant.DispatchData(_event.eventFrame.frame);
					break;
				case EdenEvent.EType.Reconnect:
					// A lost connection goes back to the init colour rather than the error colour.
					status(m_client.colorInit, "connection lost");
					break;
				case EdenEvent.EType.Error:
					status(m_client.colorError, _event.eventError.ToString());
					break;
			}
		}
	}

	/// <summary>
	/// Copies the account into panel properties, with host going into ipAddress.
	/// </summary>
	private void add_login(syvelinIAccount oAccount)
	{
		syvelinLogin2ItemProperties _properties = new syvelinLogin2ItemProperties();
		_properties.name = oAccount.name;
		_properties.ipAddress = oAccount.host;
		_properties.userName = oAccount.user;
		_properties.password = oAccount.password;
		m_login.AddLogin(_properties);
	}

	// the saved account of a login, a favourite one staying favourite
	private syvelinAccount account(syvelinLogin2ItemProperties oProperties)
	{
		syvelinAccount _account = new syvelinAccount();
		_account.name = oProperties.name;
		_account.host = oProperties.ipAddress;
		_account.user = oProperties.userName;
		_account.password = oProperties.password;
		// The copy is favourite when any favourite has the same name, so editing a favourite keeps
		// its flag.
		foreach (syvelinIAccount _favorite in m_accounts.favoriteAccounts) _account.isFavorite |= _favorite.name == oProperties.name;
		return _account;
	}

	private void start(string strName, string strHost, string strUser, string strPassword)
	{
		m_user = strUser;
		// The port is always 18000, whatever the account holds.
		m_client.LoginStart(strHost, 18000, strUser, strPassword, strName);
	}

	private void stop()
	{
		m_client.LoginStop();
		// Stopping also tears down the plant, so no parts of the old configuration remain.
		m_plant.StopBuild();
	}

	private void status(Color cColor, string strInfo)
	{
		m_client.SetColor(cColor);
		syvelin.Console.WriteLine(m_client.logPrefix + strInfo);
	}
}
