/*
 * Color picker with read-only color, hue, saturation and brightness. It is set by Color, by HSB or
 * by preset id, and has change callbacks.
 */
using UnityEngine;

public interface syvelinIGui3dColorProController : syvelinIGui3dBaseController
{
	Color color
	{
		get;
	}

	float hue
	{
		get;
	}
	
	float saturation
	{
		get;
	}
	
	float brightness
	{
		get;
	}
	
	void SetColor(Color color);

	void SetHSB(float h, float s, float b);

	void SetPresetColor(int id, Color color);

	syvelinGui3dColorProEvent onColorChangeCallback
	{
		get;
		set;
	}

	syvelinGui3dColorProPresetEvent onColorPresetChangeCallback
	{
		get;
		set;
	}
};
