/*
 * Button contract with a selected flag, normal and selected textures, and settable down, up, lost
 * and clicked callbacks on top of the base controller.
 */
using UnityEngine;

public interface syvelinIGui3dButtonController : syvelinIGui3dBaseController
{
	//
	// base
	//
	bool					selected
	{
		get; set;
	}

	//
	// image controller
	//
	Texture2D				texture
	{
		get; set;
	}

	Texture2D				textureSelected
	{
		get; set;
	}

	//
	// user callbacks
	//
	syvelinButtonOnDownCallback					onDownCallback
	{
		get; set;
	}

	syvelinButtonOnUpCallback					onUpCallback
	{
		get; set;
	}

	syvelinButtonOnLostCallback					onLostCallback
	{
		get; set;
	}

	syvelinButtonOnClickedCallback				onClickedCallback
	{
		get; set;
	}
	
	void				Update();
};
