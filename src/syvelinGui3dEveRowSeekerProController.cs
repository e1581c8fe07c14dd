/*
 * Builds a seeker row on top of a base eve row. onAwake must run first: it wraps the host
 * behaviour's row, creates previous and next arrow buttons as its children, and subscribes to the
 * row's screen, layer, size and transparency events so the buttons stay laid out and matched. A
 * button click sends a play value to both callbacks but does not change the stored values.
 * SetValue stores play or stop per button and sends it only to the start-animation callback.
 * GetValue reads back the stored values.
 */
using UnityEngine;

public class syvelinGui3dEveRowSeekerProController : syvelinIGui3dBaseController,syvelinIGui3dEveRowSeekerProController 
{
    private syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();
    private MonoBehaviour _behaviour;
    private syvelinIGui3dButtonProController _buttonPrev;
    private syvelinIGui3dButtonProController _buttonNext;
    /// <summary>
    /// Both values start at the enum's zero value until SetValue assigns them.
    /// </summary>
    private SeekerValue _buttonPrevValue;
    private SeekerValue _buttonNextValue;
    /// <summary>
    /// Depth of the buttons relative to the row, set in onAwake from vOffset.z.
    /// </summary>
    private float _zHeight = 0;
    private syvelinGui3dEveRowSeekerProEvent _onValueChangeCallback;
    /// <summary>
    /// Called for clicks and for every SetValue. The seeker component subscribes to it to start or
    /// stop its blink coroutines.
    /// </summary>
    private syvelinGui3dEveRowSeekerProEvent _onStartAnimationCallback;
    private syvelinGui3dEveRowProEvent _onClickedCallback;




    //
    // Properties:
    //    
    public syvelinIGui3dButtonProController buttonPrev
    {
        get
        {
            return (_buttonPrev);
        }
    }
    public syvelinIGui3dButtonProController buttonNext
    {
        get
        {
            return (_buttonNext);
        }
    }
	public syvelinGui3dEveRowProController baseItemRow
	{
		get
		{
			return _baseItem;
		}
	}
    public syvelinIGui3dItem item
    {
        get
        {
            return (_baseItem.item);
        }
    }
    public syvelinIGui3dMeshText text
    {
        get
        {
            return (_baseItem.text);
        }
    }
    public float zHeight
    {
        get
        {
            return (_zHeight);
        }
    }
    public bool isFeedbackBarVisible
    {
        get
        {
            return (_baseItem.isFeedbackBarVisible);
        }
        set
        {
            _baseItem.isFeedbackBarVisible = value;
        }
    }
    public bool isArrowSubMenuVisible
    {
        get
        {
            return (_baseItem.isArrowSubMenuVisible);
        }
        set
        {
            _baseItem.isArrowSubMenuVisible = value;
        }

    }
    public syvelinGui3dEveRowSeekerProEvent onValueChangeCallback
    {
        get
        {
            return (_onValueChangeCallback);
        }
        set
        {
            _onValueChangeCallback = value;
        }
    }
    public syvelinGui3dEveRowSeekerProEvent onStartAnimationCallback
    {
        get
        {
            return (_onStartAnimationCallback);
        }
        set
        {
            _onStartAnimationCallback = value;
        }
    }
	/// <summary>
	/// Reads and writes the base row's own click callback, so it reports clicks on the row, not on
	/// the arrow buttons.
	/// </summary>
	public syvelinGui3dEveRowProEvent onClickedCallback
	{
		get
		{
			return (_baseItem.onClickedCallback);
		}
		set
		{
			_baseItem.onClickedCallback = value;
		}
	}
    //
    // Interface Update:
    //
    public void Update()
    {
        update_presentation();
    }

    //
    // Interface Required Functions:
    //
    public void onAwake(MonoBehaviour behaviour)
    {
        // --> Initialize the internal variables :

        _behaviour = behaviour;
        GameObject oGameObject = _behaviour.gameObject;

        // The base row must be awake before its item is used for the event subscriptions below.
        _baseItem.onAwake(behaviour);


        // --> Register on the events of the base class :

        _baseItem.item.onScreenChangedCallback += this.onScreenChanged;
        _baseItem.item.onLayerChangedCallback += this.onLayerChanged;
        _baseItem.item.onSizeChangedCallback += this.onSizeChanged;
        _baseItem.item.onTransparencyCallback += this.onTransparencyChanged;

        // --> Create our components :

        Vector3 vOffset = new Vector3(0.00f, 0.00f, -0.001f);
        
        _buttonPrev = syvelin.Unity.Gui.System.CreateButton();
        _buttonPrev.item.name = "prev";     
        _buttonPrev.item.gameObject.transform.parent = oGameObject.transform;
        // Only z is changed here; update_presentation sets x and y later.
        _buttonPrev.item.gameObject.transform.localPosition = new Vector3(_buttonPrev.item.gameObject.transform.localPosition.x,_buttonPrev.item.gameObject.transform.localPosition.y, vOffset.z);
        _buttonPrev.text.text = string.Empty;
        _buttonPrev.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
        _buttonPrev.item.mesh.color = Color.white;
        // x and y of the returned vector are used as the texture size and z and w as its offset.
        // Both buttons use the same arrow region.
        Vector4 vTexture = syvelin.Unity.Gui.System.skin.eveIcons.Get("arrow");
        _buttonPrev.item.mesh.textureSize = new Vector2(vTexture.x, vTexture.y);
        _buttonPrev.item.mesh.textureOffset = new Vector2(vTexture.z, vTexture.w);
        // Assigned with = rather than +=, so any graphic state handler the button had is replaced
        // by one that does nothing.
        _buttonPrev.onGfxStateCallback = (syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState) =>
        {
        };
        // The value change callback runs before the start-animation callback.
        _buttonPrev.onClickedCallback += (syvelinIGui3dButtonProController sender) =>
            {
                if (_onValueChangeCallback != null)
                {
                    _onValueChangeCallback.Invoke(this, SeekerValue.prevPlay);
                }
				if (_onStartAnimationCallback != null)
				{
					_onStartAnimationCallback.Invoke(this, SeekerValue.prevPlay);
				}
            };

        _buttonNext = syvelin.Unity.Gui.System.CreateButton();
        _buttonNext.item.gameObject.transform.parent = oGameObject.transform;
        _buttonNext.item.gameObject.transform.localPosition = new Vector3(_buttonNext.item.gameObject.transform.localPosition.x, _buttonNext.item.gameObject.transform.localPosition.y, vOffset.z);
        _buttonNext.text.text = string.Empty;
        _buttonNext.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
        _buttonNext.item.name = "next";
        vTexture = syvelin.Unity.Gui.System.skin.eveIcons.Get("arrow");
        _buttonNext.item.mesh.textureSize = new Vector2(vTexture.x, vTexture.y);
        _buttonNext.item.mesh.textureOffset = new Vector2(vTexture.z, vTexture.w);
        _buttonNext.item.mesh.color = Color.white;
        _buttonNext.onGfxStateCallback = (syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState) => 
        {
        };
        _buttonNext.onClickedCallback += (syvelinIGui3dButtonProController sender) =>
            {
                if (_onValueChangeCallback != null)
                {
                    _onValueChangeCallback.Invoke(this, SeekerValue.nextPlay);
                }
				if (_onStartAnimationCallback != null)
				{
					_onStartAnimationCallback.Invoke(this, SeekerValue.nextPlay);
				}
            };
       
        _zHeight = vOffset.z;
    }

    public void onDestroy()
    {
        _baseItem.onDestroy();
    }

    //
    // Event layers:
    //
    private void onScreenChanged(float w,float h)
    {
        // The new width and height are not used; the layout is recomputed from the row's current
        // size.
        update_presentation();
    }
    //
    //--
    //
    private void onLayerChanged(GameObject oObj, int previousLayer)
    {
        // Both buttons take the row's new layer; previousLayer is not used.
        int nLayer = oObj.layer;
        _buttonPrev.item.layer = nLayer;
        _buttonNext.item.layer = nLayer;
    }
    //
    //--
    //
    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        update_presentation();
    }
    //
    //--
    //
    private void onTransparencyChanged(float transparency)
    {
        // Both buttons take the row's transparency value unchanged.
        _buttonPrev.item.transparency = transparency;
        _buttonNext.item.transparency = transparency;
    }

    //
    // Implementation:
    //
    private void update_presentation()
    {
        // Each button is a square with side half of CalculateHeightRow(0), and sits on the row's
        // bottom edge at y = -h/2 + side/2. Next is at x = w - 1.5*side and previous at x = w -
        // 3.5*side. For example, w = 10 and side = 0.5 give 9.25 and 8.25.
        Vector3 vSize = _baseItem.item.size;


        Vector3 oCameraSize = syvelin.Unity.Gui.System.mainCamera.worldViewDelta;
        float  fCameraWidth = oCameraSize.x-msUtility.CalculateHeightRow(0);
        
		_buttonNext.item.size = new Vector3(vSize.x*0.06f, vSize.x * 0.06f, 0);
		// Keeps the z set in onAwake when x and y are rewritten below.
		Vector3 vLocalPosNext = _buttonNext.item.gameObject.transform.localPosition;

		_buttonNext.item.size = new Vector3(msUtility.CalculateHeightRow(0) / 2, msUtility.CalculateHeightRow(0) / 2, 0);
		_buttonNext.item.gameObject.transform.localPosition = new Vector3((vSize.x - _buttonNext.item.size.x - _buttonNext.item.size.x * 0.5f), -vSize.y / 2 + _buttonNext.item.size.y / 2, vLocalPosNext.z);

		_buttonPrev.item.size = new Vector3(vSize.x * 0.06f, vSize.x * 0.06f, 0);
		Vector3 vLocalPosPrev = _buttonPrev.item.gameObject.transform.localPosition;

		_buttonPrev.item.size = new Vector3(msUtility.CalculateHeightRow(0) / 2, msUtility.CalculateHeightRow(0) / 2, 0);
		_buttonPrev.item.gameObject.transform.localPosition = new Vector3((vSize.x - _buttonPrev.item.size.x - _buttonPrev.item.size.x*0.5f) - _buttonPrev.item.size.x*2, -vSize.y / 2 + _buttonPrev.item.size.y / 2, vLocalPosPrev.z);
    }

    /// <summary>
    /// Next values go to the next slot and previous values to the previous slot. The value change
    /// callback is not called, so setting a value is not reported as a click. Values other than
    /// these four cases change nothing.
    /// </summary>
    public void SetValue(SeekerValue value)
    {
        switch (value)
        {
            case SeekerValue.nextPlay:
                _buttonNextValue = value;
                if ( _onStartAnimationCallback != null)
                {
                    _onStartAnimationCallback.Invoke(this, value);
                }
                break;
            case SeekerValue.nextStop:
                _buttonNextValue = value;
				if (_onStartAnimationCallback != null)
				{
					_onStartAnimationCallback.Invoke(this, value);
				}
                break;
            case SeekerValue.prevPlay:
                _buttonPrevValue = value;
				if (_onStartAnimationCallback != null)
				{
					_onStartAnimationCallback.Invoke(this, value);
				}
                break;
            case SeekerValue.prevStop:
                _buttonPrevValue = value;
				if (_onStartAnimationCallback != null)
				{
					_onStartAnimationCallback.Invoke(this, value);
				}
                break;
        }
    }
    /// <summary>
    /// A new array on each call, with index 0 for the previous button and index 1 for the next
    /// button.
    /// </summary>
    public SeekerValue[] GetValue()
    {
        return new SeekerValue[] { _buttonPrevValue, _buttonNextValue };
    }
    /// <summary>
    /// true reads the next button's stored value, and false reads the previous button's.
    /// </summary>
    public SeekerValue GetValue(bool nextButton)
    {
        if (nextButton)
        {
            return (_buttonNextValue);
        }
        else
        {
            return (_buttonPrevValue);
        }
    }
}
