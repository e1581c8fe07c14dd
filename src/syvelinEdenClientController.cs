/*
 * Holds the driver and a non-interactive 3D button whose mesh colour reports the session.
 * LoginStart resolves the host through DNS, reports the address through onResolveIP, logs it and
 * starts the driver with it. If any of these steps throws, the error colour is shown and the
 * message is logged. LoginStop stops the driver and returns the button to the init colour.
 */
using UnityEngine;

//
//  The Eden client: the driver's session with the controller and a view that shows its state by its colour
//  (init, download, error, ok). LoginStart resolves the host to its address (onResolveIP) and starts the driver there.
//
public class syvelinEdenClientController : syvelinIEdenClientController
{
	private syvelin.Eden.DriverEve			m_driver = new syvelin.Eden.DriverEve();
	private string							m_beginAddress = string.Empty;
	private string							m_logPrefix = "Eden: ";
	private syvelinIGui3dButtonController	m_view;
	private Color							m_colorInit = Color.gray, m_colorDownload = Color.yellow, m_colorError = Color.red, m_colorOk = Color.green;
	private PtrEdenClientControllerOnResolveIP	m_onResolveIP;

	public syvelinEdenClientController()
	{
		// The button is created with the controller, so view and size can be used right after
		// construction.
		m_view = syvelinGui3dSystem.Create3dButton().syvelinController;
		m_view.item.size = new Vector3(0.2f, 0.2f, 0f);
		m_view.item.isInteractive = false;
	}

	public syvelin.Eden.DriverEve driver { get { return m_driver; } }
	public string beginAddress { get { return m_beginAddress; } set { m_beginAddress = value; } }
	public string logPrefix { get { return m_logPrefix; } set { m_logPrefix = value; } }
	public syvelinIGui3dButtonController view { get { return m_view; } }
	public Vector3 size { get { return m_view.item.size; } set { m_view.item.size = value; } }
	public Color colorInit { get { return m_colorInit; } set { m_colorInit = value; } }
	public Color colorDownload { get { return m_colorDownload; } set { m_colorDownload = value; } }
	public Color colorError { get { return m_colorError; } set { m_colorError = value; } }
	public Color colorOk { get { return m_colorOk; } set { m_colorOk = value; } }
	public PtrEdenClientControllerOnResolveIP onResolveIP { get { return m_onResolveIP; } set { m_onResolveIP = value; } }

	public void LoginStart(string strHost = "demo.example", ushort usPort = 18000, string strUserName = "demo-user", string strPassword = "<password>", string strName = "")
	{
		try
		{
			// Keeps the host name as given, so onResolveIP listeners can show the name next to its
			// address.
			m_beginAddress = strHost;
			SetColor(m_colorInit);
			// Dns.GetHostAddresses blocks until it answers, and only the first address is used. An
			// empty result throws at [0], and the catch below shows the error colour.
			string _ip = System.Net.Dns.GetHostAddresses(strHost)[0].ToString();
			// Called before the driver starts, so listeners see the address even if the start
			// fails.
			if (m_onResolveIP != null) m_onResolveIP(this, _ip);
			syvelin.Console.WriteLine(m_logPrefix + "login " + strName + " (" + strUserName + "@" + _ip + ":" + usPort + ")");
			m_driver.Start(_ip, usPort, strUserName, strPassword);
		}
		catch (System.Exception _e)
		{
			SetColor(m_colorError);
			syvelin.Console.WriteLine(m_logPrefix + _e.Message);
		}
	}

	public void LoginStop()
	{
		// Returns to the init colour whatever state the session was in.
		m_driver.Stop();
		SetColor(m_colorInit);
	}

	// the view's colour: the state of the session
	public void SetColor(Color cColor)
	{
		// Every colour change is followed by the mesh's Update.
		m_view.item.mesh.color = cColor;
		m_view.item.mesh.Update();
	}
}
