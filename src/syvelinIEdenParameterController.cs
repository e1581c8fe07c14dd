/// <summary>
/// Parameter bound to a client by uid and tag, with a cache-bypass flag, a pending-response flag, a
/// data callback and SendValue overloads.
/// </summary>
public interface syvelinIEdenParameterController
{
	syvelinIEdenClientController		edenDriver
	{
		get; set;
	}
	
	uint							uid
	{
		get; set;
	}
	
	string							tag
	{
		get; set;
	}

	bool							withoutCache
	{
		get; set;
	}

	bool							waitingResponse
	{
		get;
	}

	syvelinEdenParameterController.PtrOnData		onDataCallback
	{
		get; set;
	}


	void SendValue(string value);
	void SendValue(float value);
	void SendValue(byte value);
	void SendValue(byte[] value);
};
