/*
 * Component view contract with a view mode, hide and interactive modes each tied to an optional
 * parameter id and value, read-only and circle flags, integer-keyed states and string-keyed child
 * GameObjects.
 */
using UnityEngine;

public interface syvelinIEdenConponentGui
{
	//
	// base
	//
	syvelinEEdenConponentGuiViewMode		viewMode
	{
		get; set;
	}

	syvelinEEdenComponentGuiHideMode		hideMode
	{
		get;
	}

	bool								isHide
	{
		get;
	}

	/// <summary>
	/// prmID and prmValue default to 0 and null, so a mode can be set without any data.
	/// </summary>
	void								SetHideMode(syvelinEEdenComponentGuiHideMode eMode, uint prmID=0, object prmValue=null);

	
	void								SetHideData(uint prmID=0, object prmValue=null);


	syvelinEEdenComponentGuiInteractiveMode		interactiveMode
	{
		get;
	}

	bool								isInteractive
	{
		get;
	}

	void								SetInteractiveMode(syvelinEEdenComponentGuiInteractiveMode eMode, uint prmID=0, object prmValue=null);


	void								SetInteractiveData(uint prmID=0, object prmValue=null);

	bool								readOnly
	{
		get; set;
	}

	bool								enableCircle
	{
		get; set;
	}


	object GetState(int id);
	void AddState(int id, object state);
	void AddCurrentStateAs(int id);



	GameObject GetComponent(string strId);
	void		AddComponent(string strId, GameObject component);

	syvelinEdenConponentGuiViewCallback	onViewCallback
	{
		get; set;
	}
};
