/*
 * A settings row that pairs a base row controller with a toggle button showing the skin's "circle"
 * icon. onAwake must run before anything else: it wakes the base row, subscribes to its item's
 * screen, layer, size and transparency events, creates the switch as a child of the row, and wires
 * the switch's callbacks. A click flips the stored state, marks the button selected and notifies
 * onValueChangeCallback. The graphics callback swaps the texture, UVs and color between the
 * selected and normal skins. update_presentation runs on every Update and on screen or size
 * changes, and keeps the switch sized to the row height and placed inside the row.
 */
using System.Collections;
using UnityEngine;

public class syvelinGui3dEveRowSwitchProController : syvelinIGui3dBaseController, syvelinIGui3dEveRowSwitchProController {

	private MonoBehaviour _behaviour;

    /// <summary>
    /// Provides the row's item, text and bars; most members here read _baseItem.item, so they work
    /// only after onAwake has woken it.
    /// </summary>
    private syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();

	private syvelinIGui3dButtonProController _switch;

	private bool _isReversed;
	private float _zHeight;

	/// <summary>
	/// The on/off value; the button's selected flag is always set from it, never the other way
	/// round.
	/// </summary>
	private bool _switchState;

	private syvelinGui3dEveRowSwitchProEvent _onValueChangeCallback;
	private syvelinGui3dEveRowProEvent _onClickedCallback;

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

    /// <summary>
    /// Called after each click flip, with this controller as argument; SetValue does not call it.
    /// </summary>
    public syvelinGui3dEveRowSwitchProEvent onValueChangeCallback
    {
		get { return _onValueChangeCallback; }
		set { _onValueChangeCallback = value; }
	}

	/// <summary>
	/// Goes to the base row's callback, not to the switch button.
	/// </summary>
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
		
        GameObject behaviourGameObject = _behaviour.gameObject;
		
		// The base row is woken before its item events are subscribed below.
		_baseItem.onAwake(behaviour);
		
		_baseItem.item.onScreenChangedCallback += onScreenChanged;
		_baseItem.item.onLayerChangedCallback += onLayerChanged;
		_baseItem.item.onSizeChangedCallback += onSizeChanged;
		_baseItem.item.onTransparencyCallback += onTransparencyChanged;

        Vector3 vOffset = new Vector3(0f, 0f, -0.001f);

		// SWITCH
		
        _switch = syvelinGui3dSystem.CreateButton();
        _switch.item.gameObject.transform.parent    = behaviourGameObject.transform;
        // Keeps the button's own x and y but sets local z to -0.001, so it sits just off the row's
        // plane.
        _switch.item.gameObject.transform.localPosition = new Vector3(_switch.item.gameObject.transform.localPosition.x, _switch.item.gameObject.transform.localPosition.y, vOffset.z);
        _switch.text.text    = string.Empty;
        _switch.item.mesh.texture     = syvelinGui3dSystem.skin.eveIcons.texture;
		Vector4 transformUV           = syvelinGui3dSystem.skin.eveIcons.Get("circle");
		_switch.item.mesh.textureSize         = new Vector2(transformUV.x, transformUV.y);
        _switch.item.mesh.textureOffset       = new Vector2(transformUV.z, transformUV.w);
		// Marks the button as a toggle.
		_switch.toggle = true;

		_switch.onGfxStateCallback = (sender, eState) =>
		{
			// Selected uses the selected icon sheet tinted with the selection color; unselected
			// uses the normal sheet with white.
			if (sender.selected)
			{
				_switch.item.mesh.texture     = syvelinGui3dSystem.skin.eveIconsSelected.texture;
				transformUV             = syvelinGui3dSystem.skin.eveIconsSelected.Get("circle");
				_switch.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
				_switch.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
				_switch.item.mesh.color       = new Color(syvelinGui3dSystem.skin.eveSelectionColor.r, syvelinGui3dSystem.skin.eveSelectionColor.g, syvelinGui3dSystem.skin.eveSelectionColor.b, syvelinGui3dSystem.skin.eveSelectionColor.a) ;
			}
			else
			{
				_switch.item.mesh.texture     = syvelinGui3dSystem.skin.eveIcons.texture;
				transformUV             = syvelinGui3dSystem.skin.eveIcons.Get("circle");
				_switch.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
				_switch.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
				_switch.item.mesh.color       = Color.white;
			}
		};

		_switch.onClickedCallback += (sender) =>
		{
			// Flips the state first, so the button's selected flag and the listener both see the
			// new value.
			_switchState = !_switchState;
			sender.selected = _switchState;

			if (_onValueChangeCallback != null)
			{
				_onValueChangeCallback(this);
			}
		};
		
        // zHeight reports the switch's z offset, -0.001.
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
        // Moves the switch to the row's layer so both render together.
        _switch.item.layer = oObj.layer;  
    }

    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
		update_presentation();
    }

    private void onTransparencyChanged(float transparency)
    {
		_switch.item.transparency = transparency;   
    }

    private void update_presentation()
    {
        var controllersize = _baseItem.item.size;
        _switch.item.size = new Vector3(controllersize.x*0.06f, controllersize.x*0.06f, 0.0f);
        var switchpos = _switch.item.gameObject.transform.localPosition; 
        float distanceToScreen;

        distanceToScreen = syvelinGui3dSystem.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0);
        // The switch is a square whose side is half of CalculateHeightRow(0).
        _switch.item.size = new Vector3(msUtility.CalculateHeightRow(0) / 2, msUtility.CalculateHeightRow(0) / 2, 0.0f);
        // Example: a row of size (10, 2) with a row height of 1 gives side 0.5, so x = 10 - 0.5 -
        // 0.25 = 9.25 and y = -1 + 0.25 = -0.75; z is kept.
        _switch.item.gameObject.transform.localPosition = new Vector3(controllersize.x - _switch.item.size.x - _switch.item.size.x*0.5f, -controllersize.y / 2 + _switch.item.size.y / 2, switchpos.z);
       
    }

    /// <summary>
    /// Sets the state and the button's selection without calling onValueChangeCallback.
    /// </summary>
    public void SetValue(bool newValue)
    {
        var transformUV = syvelinGui3dSystem.skin.eveIcons.Get("circle");

        _switchState = newValue;
        _switch.selected = _switchState;
    }

    public bool GetValue()
    {
        return _switchState;
    }

}
