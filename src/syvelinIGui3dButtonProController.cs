/*
 * Pro button contract with label, toggle, selected, disable and long-down flags, plus Draw and
 * Update. Settable callbacks cover down, long down, click, lost click, up, select and disable, and
 * one more callback reports the graphics state.
 */
using UnityEngine;

public interface syvelinIGui3dButtonProController : syvelinIGui3dBaseController
{
	string label
	{
		get; 
		set;
	}

	bool toggle
	{
		get; 
		set;
	}

	bool selected
	{
		get; 
		set;
	}

	bool disable
	{
		get; 
		set; 
	}

	bool longDown
	{
		get; 
		set;
	}

	void Draw();


	void Update();

	//callback
	syvelinGui3dButtonProEvent onDownCallback
	{
		get; 
		set;
	}

	syvelinGui3dButtonProEvent onLongDownCallback
	{
		get; 
		set;
	}

	syvelinGui3dButtonProEvent onClickedCallback
	{
		get; 
		set;
	}

	syvelinGui3dButtonProEvent onLostClickCallback
	{
		get; 
		set;
	}

	syvelinGui3dButtonProEvent onUpCallback
	{
		get; 
		set;
	}

	syvelinGui3dButtonProEvent onSelectCallback
	{
		get; 
		set;
	}

	syvelinGui3dButtonProEvent onDisableCallback
	{
		get; 
		set;
	}

	syvelinGui3dButtonProGfxEvent onGfxStateCallback
	{
		get; 
		set;
	}
};
