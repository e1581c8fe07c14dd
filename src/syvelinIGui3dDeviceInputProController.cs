/*
 * Pointer input contract with a settable double-click time and callbacks for mouse up, down, left
 * click, move, drag and scroll. Each callback receives a pixel position and a pixel delta.
 */
using UnityEngine;

public interface syvelinIGui3dDeviceInputProController : syvelinIGui3dBaseController
{
	double			doubleClickTime
	{
		get;
		set;
	}

	syvelinGui3dDeviceInputProEvent		onMouseUpCallback
	{
		get;
		set;
	}

	syvelinGui3dDeviceInputProEvent		onMouseDownCallback
	{
		get;
		set;
	}
	
	
	syvelinGui3dDeviceInputProEvent		onMouseLeftClickCallback
	{
		get;
		set;
	}
	
	
	syvelinGui3dDeviceInputProEvent		onMouseMoveCallback
	{
		get;
		set;
	}
	
	
	syvelinGui3dDeviceInputProEvent		onMouseDragCallback
	{
		get;
		set;
	}

	syvelinGui3dDeviceInputProEvent		onMouseScrollCallback
	{
		get; set;
	}
};
