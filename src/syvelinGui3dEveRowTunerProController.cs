/*
 * Turns a syvelinGui3dEveRowProController row into a numeric tuner with a minus button, a value
 * label and a plus button at its right end. The label is a third button with no texture and a
 * transparent mesh, and its text both shows the value and stores it: GetValue and the plus button
 * parse it back, while the minus button steps the cached _actualValue. SetValue parses a string,
 * holds the display within minValue and maxValue and writes the text. Each press moves one
 * increment and raises the down callback; each release raises the up callback and then
 * onValueChangeCallback.
 */
using System.Collections;
using UnityEngine;

// component 'syvelinGui3dEveRowTunerPro'
public class syvelinGui3dEveRowTunerProController : syvelinIGui3dBaseController, syvelinIGui3dEveRowTunerProController
{
    private MonoBehaviour _behaviour;
	
    private syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();
	
	private syvelinIGui3dButtonProController _buttonLeft;
	private syvelinIGui3dButtonProController _buttonRight;
	private syvelinIGui3dButtonProController _textValue;

	/// <summary>
	/// Last number parsed by SetValue; it is not clamped, so it can lie outside minValue and
	/// maxValue while the label shows the bound.
	/// </summary>
	private float _actualValue;
	private float _maxValue = 5.0f;
	private float _minValue = 30.0f;
	private float _increment = 0.1f;
	/// <summary>
	/// Passed as the digits argument of RoundWithStep on button steps; the hold-to-repeat in
	/// syvelinGui3dEveRowTunerPro also formats with it.
	/// </summary>
	private int  _numberOfDigit = 1;
	/// <summary>
	/// Appended after the number in every text written; parsing stops at the unit's first
	/// character, so the unit must not begin with a digit, '.' or '-'.
	/// </summary>
	private string _measurementUnit = string.Empty;
	
	private syvelinGui3dEvePlusTunerProEvent _onMouseDownPlusCallback;
	private syvelinGui3dEvePlusTunerProEvent _onMouseUpPlusCallback;
	
	private syvelinGui3dEveMinusTunerProEvent _onMouseDownMinusCallback;
	private syvelinGui3dEveMinusTunerProEvent _onMouseUpMinusCallback;

	private float _zHeight;
	
	private syvelinGui3dEveRowTunerProEvent       _onValueChangeCallback;
	private syvelinGui3dEveRowProEvent       _onClickedCallback;
	

	/// <summary>
	/// The label's text object; syvelinGui3dEveRowTunerPro reads and writes it directly.
	/// </summary>
	public syvelinIGui3dMeshText      textValue      { get { return _textValue.text; }}
	public int                    numberOfDigit  {get {return _numberOfDigit;} set { _numberOfDigit = value; }}
	public float                  maxValue       {get {return _maxValue;}      set {_maxValue = value;}}
	public float                  minValue       {get {return _minValue;}      set { _minValue = value; }}
	public float                  increment      {get { return _increment; }   set { _increment = value; }}
	public string                 measurementUnit {get {return _measurementUnit;} set{ _measurementUnit = value;}}

	public syvelinGui3dEvePlusTunerProEvent onMouseDownPlusCallback
	{
		get { return _onMouseDownPlusCallback; }
		set { _onMouseDownPlusCallback = value; }
	}
	
	public syvelinGui3dEvePlusTunerProEvent onMouseUpPlusCallback
	{
		get { return _onMouseUpPlusCallback; }
		set { _onMouseUpPlusCallback = value; }
	}
	
	public syvelinGui3dEveMinusTunerProEvent onMouseDownMinusCallback
	{
		get { return _onMouseDownMinusCallback; }
		set { _onMouseDownMinusCallback = value; }
	}
	
	public syvelinGui3dEveMinusTunerProEvent onMouseUpMinusCallback
	{
		get { return _onMouseUpMinusCallback; }
		set { _onMouseUpMinusCallback = value; }
	}
	
	public syvelinGui3dEveRowProController baseItemRow { get{return _baseItem;} }
	
	public  syvelinIGui3dItem             item   { get { return _baseItem.item; } }
	
	public  syvelinIGui3dMeshText         text   { get { return _baseItem.text; } }
	
	public float zHeight 
	{
		get { return _zHeight; }
	}
	
	public bool isFeedbackBarVisible
	{
		get { return _baseItem.isFeedbackBarVisible; }
		set { _baseItem.isFeedbackBarVisible = value; }
	}
	
	public bool isArrowSubMenuVisible
	{
		get { return _baseItem.isArrowSubMenuVisible; }
		set { _baseItem.isArrowSubMenuVisible = value; }
	}

	public syvelinGui3dEveRowTunerProEvent onValueChangeCallback
	{
		get { return _onValueChangeCallback; }
		set { _onValueChangeCallback = value; }
	}
	
	public syvelinGui3dEveRowProEvent onClickedCallback
	{
		get { return _baseItem.onClickedCallback; }
		set { _baseItem.onClickedCallback = value; }
	}

	public void Update()
	{
		update_presentation();
	}

    public void onAwake(MonoBehaviour behaviour)
    {
        _behaviour = behaviour;
		
        // All three buttons are parented to this GameObject's transform rather than created under
        // the row item.
        GameObject behaviourGameObject = _behaviour.gameObject;
		
		_baseItem.onAwake(behaviour);

		_baseItem.item.onScreenChangedCallback += onScreenChanged;
		_baseItem.item.onLayerChangedCallback += onLayerChanged;
		_baseItem.item.onSizeChangedCallback += onSizeChanged;
		_baseItem.item.onTransparencyCallback += onTransparencyChanged;
		
        // Only z is used: -0.001 for the two buttons and for zHeight, while the label starts one
        // step further at -0.002.
        Vector3 vOffset = new Vector3(0.0f, 0.0f, -0.001f);
        Vector4 transformUV;

		// BUTTON LEFT
		_buttonLeft = syvelinGui3dSystem.CreateButton();
        _buttonLeft.item.name    = "_buttonLeft";
        _buttonLeft.item.gameObject.transform.parent    = behaviourGameObject.transform;
        // Keeps the button's x and y and sets only its depth; update_presentation places x and y
        // later.
        _buttonLeft.item.gameObject.transform.localPosition = new Vector3(_buttonLeft.item.gameObject.transform.localPosition.x, _buttonLeft.item.gameObject.transform.localPosition.y, vOffset.z);
        _buttonLeft.text.text    = string.Empty;

        _buttonLeft.item.mesh.texture     = syvelinGui3dSystem.skin.eveIcons.texture;
        transformUV             = syvelinGui3dSystem.skin.eveIcons.Get("less");
        _buttonLeft.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
        _buttonLeft.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);

		_buttonLeft.item.mesh.scale   = new Vector3(0.7f, 0.7f, 0f);

		// Assigned with =, replacing any earlier handler. Selected switches to the selected atlas
		// and selection color, NotSelected switches back to the normal atlas and white, and other
		// states change nothing.
		_buttonLeft.onGfxStateCallback = (sender, eState) =>
		{
			if (eState == syvelinGui3dButtonProController.EGfxState.Selected)
			{
				_buttonLeft.item.mesh.texture     = syvelinGui3dSystem.skin.eveIconsSelected.texture;
				transformUV             = syvelinGui3dSystem.skin.eveIconsSelected.Get("less");
				_buttonLeft.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
				_buttonLeft.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
				_buttonLeft.item.mesh.color       = new Color(syvelinGui3dSystem.skin.eveSelectionColor.r, syvelinGui3dSystem.skin.eveSelectionColor.g, syvelinGui3dSystem.skin.eveSelectionColor.b, syvelinGui3dSystem.skin.eveSelectionColor.a) ;
			}
			else if (eState == syvelinGui3dButtonProController.EGfxState.NotSelected)
			{
				_buttonLeft.item.mesh.texture     = syvelinGui3dSystem.skin.eveIcons.texture;
				transformUV             = syvelinGui3dSystem.skin.eveIcons.Get("less");
				_buttonLeft.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
				_buttonLeft.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
				_buttonLeft.item.mesh.color       = Color.white;
			}
			
		};
		
		_buttonLeft.onDownCallback = (sender) =>
		{
			// Minus steps from the cached _actualValue, not from the label. For example, 21.5 with
			// an increment of 0.1 becomes 21.4, which is rounded by RoundWithStep, given the unit
			// and passed to SetValue.
			_actualValue -= increment;
			
			SetValue(msUtility.RoundWithStep(_actualValue, _increment, _numberOfDigit) + measurementUnit);
			
			// Invoked without a null check, so a handler must be attached before the first press;
			// syvelinGui3dEveRowTunerPro attaches one.
			_onMouseDownMinusCallback();
		};
		
		_buttonLeft.onUpCallback = (sender) =>
		{
			// On release the up callback runs before onValueChangeCallback, which is also invoked
			// without a null check and must be set.
			_onMouseUpMinusCallback();

			_onValueChangeCallback(this);
		};

        //	BUTTON RIGTH

		_buttonRight = syvelinGui3dSystem.CreateButton();
        _buttonRight.item.name    = "_buttonRight";
        _buttonRight.item.gameObject.transform.parent    = behaviourGameObject.transform;
        _buttonRight.item.gameObject.transform.localPosition = new Vector3(_buttonRight.item.gameObject.transform.localPosition.x, _buttonRight.item.gameObject.transform.localPosition.y, vOffset.z);
        _buttonRight.text.text    = string.Empty;

        _buttonRight.item.mesh.texture     = syvelinGui3dSystem.skin.eveIcons.texture;
        transformUV             = syvelinGui3dSystem.skin.eveIcons.Get("plus");
		_buttonRight.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
		_buttonRight.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);

		_buttonRight.onGfxStateCallback = (sender, eState) =>
		{
			if (eState == syvelinGui3dButtonProController.EGfxState.Selected)
			{
				_buttonRight.item.mesh.texture     = syvelinGui3dSystem.skin.eveIconsSelected.texture;
				transformUV             = syvelinGui3dSystem.skin.eveIconsSelected.Get("plus");
				_buttonRight.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
				_buttonRight.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
				_buttonRight.item.mesh.color       = new Color(syvelinGui3dSystem.skin.eveSelectionColor.r, syvelinGui3dSystem.skin.eveSelectionColor.g, syvelinGui3dSystem.skin.eveSelectionColor.b, syvelinGui3dSystem.skin.eveSelectionColor.a) ;
			}
			else if (eState == syvelinGui3dButtonProController.EGfxState.NotSelected)
			{
				_buttonRight.item.mesh.texture     = syvelinGui3dSystem.skin.eveIcons.texture;
				transformUV             = syvelinGui3dSystem.skin.eveIcons.Get("plus");
				_buttonRight.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
				_buttonRight.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
				_buttonRight.item.mesh.color       = Color.white;
			}
		};
		
		_buttonRight.item.mesh.scale   = new Vector3(0.7f, 0.7f, 0f);
		
		_buttonRight.onDownCallback = (sender) =>
		{
			// Plus parses the label text instead of using the cached value.
			float actualValue = getValue(textValue.text);
			
			actualValue += increment;
			
			SetValue(msUtility.RoundWithStep(actualValue, _increment, _numberOfDigit) + measurementUnit);
			
			_onMouseDownPlusCallback();
		};
		
		_buttonRight.onUpCallback = (sender) =>
		{
			_onMouseUpPlusCallback();

			_onValueChangeCallback(this);
		};
		

		// TEXT VALUE

        _textValue = syvelinGui3dSystem.CreateButton();
        _textValue.item.name    = "_textValue";
        _textValue.item.gameObject.transform.parent    = behaviourGameObject.transform;
        // Starts at the left button's x and y; update_presentation moves it next to the right
        // button.
        _textValue.item.gameObject.transform.localPosition = new Vector3(_buttonLeft.item.gameObject.transform.localPosition.x, _buttonLeft.item.gameObject.transform.localPosition.y, vOffset.z -0.001f);  
        _textValue.text.text    = string.Empty;

        _textValue.item.mesh.texture     = null;
        _textValue.item.mesh.color       = new Color32(0, 0, 0, 0);
        // The initial text uses the Celsius or Fahrenheit unit according to
        // msUtility.UseFahrenheit, and it parses as 0.
        if (!msUtility.UseFahrenheit)
        {
            _textValue.text.text = "0°C";
        }
        else
        {
            _textValue.text.text = "0°F";
        }

		_textValue.text.color      = syvelinGui3dSystem.skin.eveSelectionColor;
		_textValue.text.anchor     = TextAnchor.MiddleLeft;
		// An empty handler replaces the button's state callback, so selection states change
		// nothing on the label.
		_textValue.onGfxStateCallback = (sender, eState) =>
		{
			
		};
		
		_textValue.item.mesh.texture     = null;
		_textValue.item.mesh.color       = new Color32(0, 0, 0, 0);


        _zHeight = vOffset.z;
    }

    public void onDestroy()
    {
        _baseItem.onDestroy();
    }

    private void onScreenChanged(float w, float h)
    {
        update_presentation();
    }

    private void onLayerChanged(GameObject oObj, int previousLayer)
    {
        // Copies the row's new layer to all three children so they stay on the same layer as the
        // row.
        _buttonLeft.item.layer = _buttonRight.item.layer = _textValue.item.gameObject.layer = oObj.layer;
    }
    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        update_presentation();
    }

    private void onTransparencyChanged(float transparency)
    {
        _buttonLeft.item.transparency = _buttonRight.item.transparency = _textValue.item.transparency = transparency;
    }

    private void update_presentation()
    {
        // Let r be CalculateHeightRow(0), W the row width and H its height. The right button is an
        // r/2 square at x = W - 0.75r, the label is r by r/2 at x = W - 1.75r and the left button
        // is at x = W - 2.25r, all with y = -H/2 + r/4. For r = 0.2 and W = 2, those x values are
        // 1.85, 1.65 and 1.55.
        var controllersize = _baseItem.item.size;
        float distanceToScreen;

        distanceToScreen = syvelinGui3dSystem.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);

        // Button Right
        _buttonRight.item.size = new Vector3(controllersize.x*0.06f, controllersize.x*0.06f, 0.0f);
        var pos = _buttonRight.item.gameObject.transform.localPosition; 
        _buttonRight.item.size = new Vector3(msUtility.CalculateHeightRow(0) / 2, msUtility.CalculateHeightRow(0) / 2, 0.0f);
        _buttonRight.item.gameObject.transform.localPosition = new Vector3(controllersize.x - _buttonRight.item.size.x - _buttonRight.item.size.x * 0.5f, -controllersize.y / 2 + _buttonRight.item.size.y / 2, pos.z);
        // Text Tuner
        _textValue.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        _textValue.text.anchor = TextAnchor.MiddleCenter;
        var textPos = _textValue.item.gameObject.transform.localPosition;
        _textValue.item.size = new Vector3(msUtility.CalculateHeightRow(0), msUtility.CalculateHeightRow(0) / 2, 0.0f);
        _textValue.item.gameObject.transform.localPosition = new Vector3(_buttonRight.item.transform.localPosition.x - _textValue.item.size.x, -controllersize.y / 2 + _textValue.item.size.y / 2, pos.z);
        _textValue.text.Update();
        // Button Left
        _buttonLeft.item.size = new Vector3(controllersize.x*0.06f, controllersize.x*0.06f, 0.0f);
        var poslf = _buttonLeft.item.gameObject.transform.localPosition; 
        _buttonLeft.item.size = new Vector3(msUtility.CalculateHeightRow(0) / 2, msUtility.CalculateHeightRow(0) / 2, 0.0f);
        _buttonLeft.item.gameObject.transform.localPosition = new Vector3(controllersize.x - _buttonLeft.item.size.x - _buttonLeft.item.size.x * 0.5f - _buttonLeft.item.size.x * 3, -controllersize.y / 2 + _buttonLeft.item.size.y / 2, poslf.z);
	}

	public void SetValue(string newValue)
    {
		// Parsing goes through getValue, so the leading number is already rounded before the range
		// check.
		_actualValue = getValue(newValue);
		
		// Outside the range the label shows the bound, written with plain ToString plus the unit,
		// while _actualValue keeps the parsed number. For example, with minValue 5 and maxValue
		// 30, "42°C" shows 30 followed by the unit.
		if (_actualValue < minValue)
		{
			_textValue.text.text = minValue.ToString() + measurementUnit;
			_textValue.text.Update();
			return;
		}
		else if (_actualValue > maxValue)
		{
			_textValue.text.text = maxValue.ToString() + measurementUnit;
			_textValue.text.Update();
			return;
		}
		
		// In range the number is written with default ToString, so a value of 21.0 appears as "21"
		// followed by the unit.
		_textValue.text.text = _actualValue.ToString() + measurementUnit;
		
		_textValue.text.Update();
    }
	
	private float getValue(string actualvalue)
    {
        string textTrimmed = string.Empty;

        for (var i = 0; i < actualvalue.Length; i++)
        {
            if ((actualvalue[i] >= '0' && actualvalue[i] <= '9') || (actualvalue[i] == '.' || actualvalue[i] == '-'))
            {
                textTrimmed += actualvalue[i];
            }
            else
            {
                break;
            }
        }		
		
		// Rounded by RoundWithStep with increment as the step and a fixed 2 digits, whatever
		// numberOfDigit is.
		return (float)msUtility.RoundWithStep(System.Convert.ToDouble(textTrimmed), increment, 2);
	}
	
	public float GetValue()
	{
		// Reads the label rather than _actualValue, so it returns what is shown, including a
		// clamped bound.
		return getValue(textValue.text);
	}
}
