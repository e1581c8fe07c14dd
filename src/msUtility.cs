/*
 * Static helpers for the GUI: a global Celsius/Fahrenheit switch with conversions, a DPI-based row
 * height, step rounding, hex formatting used to unpack colors, MD5 hex digests and a
 * pointer-to-world conversion. isCelsius is static, so setting UseFahrenheit changes every later
 * temperatureUnit result.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;
using syvelin.Unity.Gui;

public class msUtility
{
	static bool isCelsius = true;

	/// <summary>
	/// The getter and setter pass the array itself, so all callers share one instance; it starts
	/// empty, not null.
	/// </summary>
	static float[] _chronotermostatCopy = new float[]{}; 
	public static float[] chronotermostatCopy {
		get { return _chronotermostatCopy; }
		set { _chronotermostatCopy = value; }
	}

	public static bool UseFahrenheit{
		get { return !isCelsius; }
		set { isCelsius = !value; }
	}

	/// <summary>
	/// A zero screenX means the camera's world view width is used. Screens narrower than 640 force
	/// 2, and wide non-mobile screens force 2.5. Higher DPI bands then divide by a smaller number;
	/// for example, width 500 and dpi 300 give 2 / 7, about 0.286.
	/// </summary>
	public static float CalculateHeightRow(float screenX = 0){
		float factorx = screenX;
		if(factorx == 0f)
			factorx = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x;

		if(Screen.width < 640){
			factorx = 2f;
		}

		if(Screen.width >= 1000f && !Application.isMobilePlatform){
			factorx = 2.5f;
		}

		if(Screen.dpi <= 120f)
		{
			return (factorx / 11f);
		}
		else if(Screen.dpi >= 121f && Screen.dpi <= 160f)
		{
			return (factorx / 10f);
		}
		else if(Screen.dpi >= 161f && Screen.dpi <= 213f)
		{
			return (factorx / 9f);
		}
		else if(Screen.dpi >= 214f && Screen.dpi <= 240f)
		{
			return (factorx / 8f);
		}
		else if(Screen.dpi >= 241f && Screen.dpi <= 320f)
		{
			return (factorx / 7f);
		}
		else if(Screen.dpi >= 321f)
		{
			return (factorx / 6f);
		}
		// Only DPI values that fall between the bands, such as 120.5, reach this line.
		return factorx * 0.23f;
	}

	/// <summary>
	/// Rounds val to the nearest multiple of step, with halves moving away from zero. Example: val
	/// 7.3 and step 0.5 give stepCount 14, truncated 7.0 and diff 0.3, which is at least 0.25, so
	/// the result is 7.5; -7.3 gives -7.5.
	/// </summary>
	public static double RoundWithStep(double val, double step, int digits = 6)
	{
		// Math.Round rejects a negative digit count, so the count is clamped to zero.
		if (digits < 0) digits = 0;

		double dblStep = Math.Round(step, digits);
		double roundedValue = Math.Round(val, digits);

		long stepCount = (long)(roundedValue / dblStep);					// convert from double to integer
		double truncated = Math.Round(stepCount * dblStep, digits);
		double result = truncated;

		double diff = roundedValue - truncated;
		if (diff >= 0)
		{
			if (diff >= (dblStep * 0.5))
				result += dblStep;
		}
		else
		{
			if (Math.Abs(diff) >= (dblStep * 0.5))
				result += -dblStep;
		}

		return result;
	}

	public static Vector4 textureTransform(float[] size, float[] offset){
		return new Vector4(size[0], size[1], offset[0], offset[1]);
	}

	/// <summary>
	/// Writes the low len nibbles of n, most significant first, in uppercase. Example: n 255 with
	/// len 4 gives "00FF". Higher bits are dropped, and len 0 gives an empty string.
	/// </summary>
	public static string IntToHexString(int n, int len){
		char[] ch = new char[len--];
		for (int i = len; i >= 0; --i)
		{
			ch[len-i] = ByteToHexChar((byte)(((n >> (4 * i)) & 0xF)));
		}
					
		return new string(ch);
	}

	private static char ByteToHexChar(byte b)
	{
		if (b < 0 || b > 0xF)
			throw new Exception("IntToHexChar: input out of range for Hex value");

		// Adding 0x37 maps 10 to 'A', and adding 0x30 maps 0 to '0'.
		return (char)(b >= 0xA ? (b + 0x37)  :  (b + 0x30));
	}


	public static float temperatureUnit(float temperature){
		if(UseFahrenheit)
			return ConvertCelsiusToFahrenheit(temperature);
		return temperature;
	}

	public static float ConvertCelsiusToFahrenheit(double c)
	{
		return (float)((1.8 * c) + 32);
	}

	public static float ConvertFahrenheitToCelsius(double f)
	{
		return (float)((f - 32) * (0.5555555555555556));
	}


	public static string CalculateMD5Hash( string input )
	{
		// step 1, calculate MD5 hash from input
		MD5 md5 = System.Security.Cryptography.MD5.Create();
		// ASCII encoding turns non-ASCII characters into '?', so the hash is computed over that
		// text.
		byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes( input );
		byte[] hash = md5.ComputeHash( inputBytes );
	
		// step 2, convert byte array to hex string
		System.Text.StringBuilder sb = new System.Text.StringBuilder(256);
		for (int i = 0; i < hash.Length; i++)
		{
			sb.Append( hash[i].ToString("X2") );
		}
	
		return sb.ToString();
	}
	
	/// <summary>
	/// The top byte is ignored and alpha is always 255; bits 16-23 become blue and bits 0-7 become
	/// red. Example: 0x00112233 gives r 0x33, g 0x22 and b 0x11, and Color32ToUintEve turns that
	/// back into 0xFF112233.
	/// </summary>
	public static Color32 uintToColorEve(uint value){
		string hex = msUtility.IntToHexString((int)value, 8);
	
		byte a = byte.MaxValue;
		byte r = Convert.ToByte(hex.Substring(2,2), 16);
		byte g = Convert.ToByte(hex.Substring(4,2), 16);
		byte b = Convert.ToByte(hex.Substring(6,2), 16);

		return new Color32(b, g, r, a);
	}

	public static uint Color32ToUintEve(Color32 color){
		uint hex = 0;

		hex = 0xFF000000;
		hex += (Convert.ToUInt32(color.b)) << 16;
		hex += (Convert.ToUInt32(color.g)) << 8;
		hex += Convert.ToUInt32(color.r);

		return hex;
	}

	public static Vector3 MousePosition(){
		return syvelin.Unity.Gui.System.mainCamera.camera.ScreenToWorldPoint(new Vector3(syvelinHIDManager.position.x, syvelinHIDManager.position.y, syvelin.Unity.Gui.System.mainCamera.camera.nearClipPlane));
	}
}
