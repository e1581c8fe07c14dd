using syvelin.Eden;

//
//  One parameter of the controller (uid) for an Eden component: sends its values through the client's driver and
//  hands the frames that the plant dispatches for it to onDataCallback
//
public class syvelinEdenParameterController : syvelinIEdenParameterController
{
	public delegate void PtrOnData(IFrame iFrame);

	private syvelinIEdenClientController	m_edenDriver;
	private uint							m_uid;
	private string							m_tag = string.Empty;
	private bool							m_withoutCache;
	private bool							m_waitingResponse;
	private PtrOnData						m_onDataCallback;

	public syvelinIEdenClientController edenDriver { get { return m_edenDriver; } set { m_edenDriver = value; } }
	public uint uid { get { return m_uid; } set { m_uid = value; } }
	public string tag { get { return m_tag; } set { m_tag = value; } }
	public bool withoutCache { get { return m_withoutCache; } set { m_withoutCache = value; } }
	public bool waitingResponse { get { return m_waitingResponse; } }
	public PtrOnData onDataCallback { get { return m_onDataCallback; } set { m_onDataCallback = value; } }

	public void SendValue(string value) { m_waitingResponse = true; m_edenDriver.driver.SendParameterValueAsString(m_uid, value); }
	public void SendValue(float value) { m_waitingResponse = true; m_edenDriver.driver.SendParameterValueAsFloat(m_uid, value); }
	public void SendValue(byte value) { m_waitingResponse = true; m_edenDriver.driver.SendParameterValueAsByte(m_uid, value); }
	public void SendValue(byte[] value) { m_waitingResponse = true; m_edenDriver.driver.SendParameterValueAsArray(m_uid, value); }

	// asks the controller for the value
	public void Query()
	{
		m_waitingResponse = true;
		m_edenDriver.driver.QueryParameterValue(m_uid);
	}

	// a response or an event of the parameter
	public void DispatchData(IFrame iFrame)
	{
		m_waitingResponse = false;
		if (m_onDataCallback != null) m_onDataCallback(iFrame);
	}
}
