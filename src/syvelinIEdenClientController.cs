/*
 * Client controller contract. It exposes a driver and a button view, status colors for init,
 * download, error and ok, login start and stop, and an IP resolution callback.
 */
using UnityEngine;

public interface syvelinIEdenClientController
{
	//
	// base
	//
	syvelin.Eden.DriverEve		driver
	{
		get;
	}

	string					beginAddress
	{
		get;
		set;
	}

	string					logPrefix
	{
		get;
		set;
	}

	syvelinIGui3dButtonController	view
	{
		get;
	}

	Vector3			size
	{
		get; set;
	}

	Color			colorInit
	{
		get; set;
	}

	Color			colorDownload
	{
		get; set;
	}

	Color			colorError
	{
		get; set;
	}

	Color			colorOk
	{
		get; set;
	}

	/// <summary>
	/// Every parameter has a default, so a call with no arguments is valid.
	/// </summary>
	void			LoginStart(string strHost="demo.example", ushort usPort=18000, string strUserName="demo-user", string strPassword="<password>", string strName="");
	void			LoginStop();

	PtrEdenClientControllerOnResolveIP		onResolveIP
	{
		get; set;
	}
};
