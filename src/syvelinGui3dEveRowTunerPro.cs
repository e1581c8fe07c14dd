/*
 * Adds hold-to-repeat to the tuner row; the controller itself already moves the value one step on
 * each press. A held button starts co_Increment or co_Decrement, which waits one second, then
 * every 0.1 seconds parses the number at the start of textValue, moves it and writes it back
 * through SetValue. Releasing either button stops every coroutine on this component.
 */
using System.Collections;
using UnityEngine;

// component 'syvelinGui3dEveRowTunerPro'
public class syvelinGui3dEveRowTunerPro : MonoBehaviour
{
	private syvelinGui3dEveRowTunerProController _controller = new syvelinGui3dEveRowTunerProController();
	public  syvelinIGui3dEveRowTunerProController syvelinController{ get{return _controller;}}
	
	// Mono ////////////////////////
	private void Awake()
	{
		useGUILayout = false;

		_controller.onAwake(this);
	
		_controller.onMouseDownMinusCallback += OnMouseDownMinus;
		_controller.onMouseDownPlusCallback += OnMouseDownPlus;
		
		_controller.onMouseUpMinusCallback += OnMouseUp;
		_controller.onMouseUpPlusCallback += OnMouseUp;
	}
	
	private void OnDestroy()
	{
		_controller.onDestroy();
	}
	
	public void OnMouseDownMinus()
	{
		// Started by name, so the string must match the method name exactly.
		StartCoroutine("co_Decrement");
	}
	
	public void OnMouseDownPlus()
	{
		StartCoroutine("co_Increment");
	}
	
	public void OnMouseUp()
	{
		StopAllCoroutines();
	}
	////////////////////////////////
	
	IEnumerator co_Decrement()
	{
		// The one-second delay means a short press gives only the controller's single step.
		yield return new WaitForSeconds(1);

		while (true)
		{
			string textTunerTrimmed = string.Empty;
			
			for (var i = 0; i < _controller.textValue.text.Length; i++)
		    {
		        // Keeps the leading run of digits, '.' and '-' and stops at the first other
		        // character, so "21.5°C" gives "21.5".
		        if ((_controller.textValue.text[i] >= '0' && _controller.textValue.text[i] <= '9') || (_controller.textValue.text[i] == '.') || _controller.textValue.text[i] == '-')
		             textTunerTrimmed += _controller.textValue.text[i];
				 else
		             break;
		    }
			
			float value = (float)System.Convert.ToDouble(textTunerTrimmed);

			// Steps by 1 while the result stays above minValue, otherwise by increment, since the
			// else test reduces to value > minValue. With minValue 5, a value of 7.0 goes to 6.0,
			// a value of 5.5 goes to 5.4 and a value of 5.0 is left alone.
			if (_controller.minValue < value - 1)
			{
				value -= 1;
				
				// Formatted with numberOfDigit decimals through "N"; SetValue then parses it again
				// and clamps it.
				_controller.textValue.text = value.ToString("N" + _controller.numberOfDigit);
				_controller.textValue.text += _controller.measurementUnit;
				
				_controller.textValue.Update();
				_controller.SetValue(_controller.textValue.text);
			}
			else if (value - _controller.increment > _controller.minValue - _controller.increment)
			{
				value -= _controller.increment;
			
				_controller.textValue.text = value.ToString("N" + _controller.numberOfDigit);
				_controller.textValue.text += _controller.measurementUnit;
				
				_controller.textValue.Update();
				_controller.SetValue(_controller.textValue.text);
			}
			
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	IEnumerator co_Increment()
	{
		yield return new WaitForSeconds(1);
		
		while (true)
		{
			string textTunerTrimmed = string.Empty;
			
			for (var i = 0; i < _controller.textValue.text.Length; i++)
		    {
		        if ((_controller.textValue.text[i] >= '0' && _controller.textValue.text[i] <= '9') || (_controller.textValue.text[i] == '.' || _controller.textValue.text[i] == '-'))
		             textTunerTrimmed += _controller.textValue.text[i];
				 else
		             break;
		    }
			
			float value = (float)System.Convert.ToDouble(textTunerTrimmed);

			// Mirror of the decrement: steps of 1 while the value is below maxValue - 1, then
			// steps of increment while the value is below maxValue. With maxValue 30, a value of
			// 28.5 goes to 29.5 and a value of 29.5 goes to 29.6.
			if (_controller.maxValue > value + 1)
			{
				value += 1;
				
				_controller.textValue.text = value.ToString("N" + _controller.numberOfDigit);
				_controller.textValue.text += _controller.measurementUnit;
				
				_controller.textValue.Update();
				_controller.SetValue(_controller.textValue.text);
			}
			else if(value - _controller.increment < _controller.maxValue - _controller.increment)
			{
				value += _controller.increment;
				
				_controller.textValue.text = value.ToString("N" + _controller.numberOfDigit);
				_controller.textValue.text += _controller.measurementUnit;
				
				_controller.textValue.Update();
				_controller.SetValue(_controller.textValue.text);
			}
			
			yield return new WaitForSeconds(0.1f);
		}
	}
}
