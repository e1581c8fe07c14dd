/*
 * Dimmer light widget: a titled panel with off and on buttons side by side and a 0 to 1 intensity
 * slider under them. A click highlights the chosen button with the skin's selection colour and
 * reports 0 (off) or 1 (on) through onSwitchChanged. Slider changes are forwarded as they happen,
 * and releasing the slider reports the final value through onIntensityChangedEnd. Positions and
 * sizes are fractions of the base size and are recomputed on Update or a size change.
 */
using UnityEngine;
using syvelin;
using syvelin.Unity;
using syvelin.Unity.Gui;

public class syvelinGui3dDimmerController : syvelinIGui3dBaseController, syvelinIGui3dDimmerController{
	
	private syvelinGui3dItem _baseItem;
	private syvelinGui3dMeshText _textItem;
	private syvelinIGui3dButtonController _switchOn;
	private syvelinIGui3dButtonController _switchOff;
	private syvelinIGui3dSliderController _intensity;
	
	private syvelinDimmerSwitchOnChangedCallback _onSwitchChanged;
	private syvelinDimmerOnIntensityChangedCallback _onIntensityChanged;
	private syvelinDimmerOnIntensityChangedEndCallback _onIntensityChangedEnd;
	
	/// <summary>
	/// 0 means off and 1 means on; no highlight is drawn until select_button first runs.
	/// </summary>
	private byte _selectedSwitch = 0;
	
	public syvelinIGui3dItem item{ get{ return _baseItem; } }
	public syvelinIGui3dMeshText text{ get{ return _textItem; } }
	
	public syvelinIGui3dButtonController switchOn{ get{ return _switchOn; } }
	public syvelinIGui3dButtonController switchOff{ get{ return _switchOff; } }
	public syvelinIGui3dSliderController intensity{ get{ return _intensity; } }
	
	public syvelinDimmerSwitchOnChangedCallback onSwitchChanged{ get{ return _onSwitchChanged; } set{ _onSwitchChanged = value; } }
	public syvelinDimmerOnIntensityChangedCallback onIntensityChanged{ get{ return _onIntensityChanged; } set{ _onIntensityChanged = value; } }
	public syvelinDimmerOnIntensityChangedEndCallback onIntensityChangedEnd{ get{ return _onIntensityChangedEnd; } set{ _onIntensityChangedEnd = value; } }
	
	/// <summary>
	/// Setting this highlights the button but does not invoke onSwitchChanged, unlike a click.
	/// </summary>
	public byte selectedSwitch{
		get{ return _selectedSwitch; }
		set{
			_selectedSwitch = value;
			select_button( _selectedSwitch );
		}
	}
	
	public float zHeight{ get{ return 0; } }
	
	#region implmenteted functions
	public void Update(){
		update_presentation();
	}
	
	#endregion
	
	#region MonoBehaviour Methods
	public void onAwake(GameObject oObj){
		Vector3 _textOffsetZ = new Vector3( 0, 0, -0.01f );
		
		_baseItem = new syvelinGui3dItem();
		_baseItem.Init( oObj, oObj.GetComponent<BoxCollider>(), this );
		_baseItem.onScreenChangedCallback += onScreenChanged;
		_baseItem.onLayerChangedCallback += onLayerChanged;
		_baseItem.onSizeChangedCallback += onSizeChanged;
		_baseItem.mesh.color = syvelinGui3dSystem.skin.backgroundColor;
		_baseItem.mesh.texture = syvelinGui3dSystem.skin.backgroundTexture;
		_baseItem.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
		_baseItem.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;
		_baseItem.mesh.Update();
		
		_textItem = new syvelinGui3dMeshText();
		_textItem.Init();
		_textItem.editable = false;
		_textItem.anchor = TextAnchor.UpperCenter;
		_textItem.offset = new Vector3( 0, -0.01f, 0 );
		_textItem.text = "Dimmer Light";
		_textItem.color = syvelinGui3dSystem.skin.textColor;
		_textItem.gameObject.transform.parent = oObj.transform;
		_textItem.gameObject.transform.localPosition = _textOffsetZ;
		
		syvelinGui3dButton buttonOn = syvelinGui3dSystem.Create3dButton();
		buttonOn.transform.parent = oObj.transform;
		buttonOn.transform.localPosition = _textOffsetZ;
		_switchOn = buttonOn.syvelinController;
		_switchOn.item.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
		_switchOn.item.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;
		_switchOn.item.selectionCallbacks.onClickedCallback += on_switch_on_Clicked;
		_switchOn.text.anchor = TextAnchor.LowerCenter;
		_switchOn.text.editable = false;
		// The label is anchored low and pushed down by its own measured text height.
		_switchOn.text.offset = new Vector3( 0, -_switchOn.text.textBounds.size.y, 0 );
		
		GameObject intOff = syvelinGui3dSystem.Create3dButton().gameObject;
		intOff.transform.parent = oObj.transform;
		intOff.transform.localPosition = _textOffsetZ;
		// Gets the controller through GetComponent on the created GameObject rather than from the
		// returned component.
		_switchOff = intOff.GetComponent<syvelinGui3dButton>().syvelinController;
		_switchOff.item.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
		_switchOff.item.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;
		_switchOff.item.selectionCallbacks.onClickedCallback += on_switch_off_Clicked;
		_switchOff.text.anchor = TextAnchor.LowerCenter;
		_switchOff.text.editable = false;
		_switchOff.text.offset = new Vector3( 0, -_switchOn.text.textBounds.size.y, 0 );
		
		GameObject spinner = syvelinGui3dSystem.Create3dSlider().gameObject;
		spinner.transform.parent = oObj.transform;
		spinner.transform.localPosition = _textOffsetZ;
		_intensity = spinner.GetComponent<syvelinGui3dSlider>().syvelinController;
		_intensity.onChangedCallback += on_intesity_changed;
		// Releasing the slider counts as the end of an adjustment.
		_intensity.item.selectionCallbacks.onUpCallback += on_intesity_changed_end;
		// A range of 0 to 1 in steps of 0.01 gives 101 positions, shown as percentages.
		_intensity.step = .01f;
		_intensity.min = 0f;
		_intensity.max = 1.0f;
		_intensity.value = 0f;
		// For example, 0.37 displays as "37 %".
		_intensity.onFormatInfoCallback = delegate(float value) {
			return (value*100.0f).ToString("F0") + " %";
		};
		// Runs the first layout once every child exists.
		Update();
	}
	
	public void onDestroy(){
		_baseItem.Term();
	}
	#endregion
	#region
	/// <summary>
	/// A screen change only refits the title; the full layout runs on a size change or Update.
	/// </summary>
	void onScreenChanged( float w, float h ) {
		_textItem.containerSize = _baseItem.size;
		_textItem.Update();
	}
	/// <summary>
	/// Copies the panel's new layer onto the slider, both buttons and the title.
	/// </summary>
	void onLayerChanged( GameObject oObj, int previousLayer ) {
		GameObject textObj = _textItem.gameObject;
		int layer = oObj.layer;
		
		_intensity.item.layer = layer;
		_switchOff.item.layer = layer;
		_switchOn.item.layer = layer;
		
		textObj.layer = layer;
	}
	void onSizeChanged( syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize ) {
		_textItem.containerSize = _baseItem.size;
		_textItem.Update();
		update_presentation();
	}
	#endregion
	
	#region button callbacks
	/// <summary>
	/// The highlight is updated before listeners are told, so they see the new selectedSwitch.
	/// </summary>
	void on_switch_on_Clicked(syvelinSelectionManager.SelectionData oData){
		select_button( 1 );
		if( _onSwitchChanged != null ) _onSwitchChanged(1);
	}
	void on_switch_off_Clicked(syvelinSelectionManager.SelectionData oData){
		select_button( 0 );
		if( _onSwitchChanged != null ) _onSwitchChanged(0);
	}
	
	void on_intesity_changed(float value){
		if( _onIntensityChanged != null ) _onIntensityChanged(value);
	}
	/// <summary>
	/// Reports the slider's current value at release, not a value from the event.
	/// </summary>
	void on_intesity_changed_end(syvelinSelectionManager.SelectionData oData){
		if( _onIntensityChangedEnd != null ) _onIntensityChangedEnd(_intensity.value);
	}
	#endregion
	
	/// <summary>
	/// Ids other than 0 or 1 are stored but change no highlight. A fully transparent alphaColor
	/// clears the unselected button.
	/// </summary>
	void select_button(byte id){
		_selectedSwitch = id;
		switch( _selectedSwitch ){
		case 0:
			_switchOff.item.mesh.alphaColor = syvelinGui3dSystem.skin.selectionColor;
			_switchOn.item.mesh.alphaColor = new Color(0,0,0,0);
			break;
		case 1:
			_switchOn.item.mesh.alphaColor = syvelinGui3dSystem.skin.selectionColor;
			_switchOff.item.mesh.alphaColor = new Color(0,0,0,0);
			break;
		}
		// Both labels are refreshed after either highlight changes.
		_switchOn.text.Update();
		_switchOff.text.Update();
	}
	
	void update_presentation(){
		Vector3 size = _baseItem.size;
		
		_textItem.containerSize = size;
		_textItem.Update();
		
		// Each switch is 40% of the panel width and a fixed 0.4 high. On a panel 2 wide, off spans
		// x 0.1 to 0.9 and on spans 1.1 to 1.9, both at 10% of the height down.
		Vector3 vButtonSize = size * 0.4f;
		vButtonSize.y = 0.4f;
		
		_switchOff.item.size = _switchOn.item.size = vButtonSize;
		_switchOff.item.gameObject.transform.localPosition = new Vector3( size.x * 0.05f, size.y * -0.1f, -0.01f );
		_switchOn.item.gameObject.transform.localPosition = new Vector3( size.x * 0.55f, size.y * -0.1f, -0.01f );
		
		// The slider is 90% of the width and a fixed 0.2 high, placed 5% in and 70% of the height
		// down.
		vButtonSize = size * 0.9f;
		vButtonSize.y = 0.2f;
		_intensity.item.size = vButtonSize;
		_intensity.item.gameObject.transform.localPosition = new Vector3( size.x * 0.05f, size.y * -0.7f, -0.01f );
		_intensity.Update();
	}
}
