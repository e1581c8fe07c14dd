/*
 * Converts between Unity rgb colours and hue, saturation and brightness, and carries alpha through
 * unchanged. FromColor derives hue from whichever channel is largest. ToColor splits hue into six
 * sectors to rebuild the channels. The Color constructor and the instance ToColor both delegate to
 * these two.
 */
using UnityEngine;

//
//  Colour as hue, saturation and brightness (all 0..1) and alpha
//
public struct HSBColor
{
	public float h;
	public float s;
	public float b;
	public float a;

	public HSBColor(float h, float s, float b, float a = 1f)
	{
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}

	public HSBColor(Color color)
	{
		this = FromColor(color);
	}

	/// <summary>
	/// Hue, saturation and brightness of an rgb colour
	/// </summary>
	public static HSBColor FromColor(Color color)
	{
		float _max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
		float _min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));
		float _range = _max - _min;
		HSBColor _hsb = new HSBColor(0f, _max > 0f ? _range / _max : 0f, _max, color.a);
		if (_range > 0f)
		{
			// For (1, 0.5, 0): max is 1 and range is 1, so s is 1 and b is 1. Red is largest, so h
			// is 0.5, which /6 turns into about 0.083. A negative raw hue, as when blue exceeds
			// green, wraps up by 1.
			if (_max == color.r) _hsb.h = (color.g - color.b) / _range;
			else if (_max == color.g) _hsb.h = 2f + (color.b - color.r) / _range;
			else _hsb.h = 4f + (color.r - color.g) / _range;
			_hsb.h /= 6f;
			if (_hsb.h < 0f) _hsb.h += 1f;
		}
		return _hsb;
	}

	/// <summary>
	/// Rgb colour of hue, saturation and brightness
	/// </summary>
	public static Color ToColor(HSBColor hsb)
	{
		float _h = Mathf.Clamp01(hsb.h) * 6f;
		// With clamping and then scaling, h of 1 gives 6, and % 6 sends that back to sector 0, the
		// same red as h of 0.
		int _sector = (int)_h % 6;
		float _f = _h - (int)_h;
		float _p = hsb.b * (1f - hsb.s), _q = hsb.b * (1f - hsb.s * _f), _t = hsb.b * (1f - hsb.s * (1f - _f));
		switch (_sector)
		{
			case 0: return new Color(hsb.b, _t, _p, hsb.a);
			case 1: return new Color(_q, hsb.b, _p, hsb.a);
			case 2: return new Color(_p, hsb.b, _t, hsb.a);
			case 3: return new Color(_p, _q, hsb.b, hsb.a);
			case 4: return new Color(_t, _p, hsb.b, hsb.a);
			default: return new Color(hsb.b, _p, _q, hsb.a);
		}
	}

	public Color ToColor()
	{
		return ToColor(this);
	}
}
