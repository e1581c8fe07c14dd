/*
 * Builds a clima panel on the host object's GameObject: a rounded base mesh, a title text, a
 * hidden modal background, and a label plus temperature readout, all set at z -0.01 relative to
 * the panel. The base item's screen and size callbacks lead to update_presentation, which lays the
 * children out from the base size and corner radius. Its layer callback copies the panel's layer
 * onto the children. A week-tuner popup opens from a button click with the modal background behind
 * it, and focusing that background closes the popup. onAwake must run before Update or any
 * callback, because those read the fields it fills.
 */
using syvelin;
using syvelin.Unity;
using syvelin.Unity.Gui;
using UnityEngine;

public class syvelinGui3dClimaController : syvelinIGui3dBaseController, syvelinIGui3dClimaController{
	private MonoBehaviour _behaviour;
	private syvelinGui3dItem _baseItem;
	private syvelinGui3dMeshText _textItem;
	
	private syvelinIGui3dBackgroundController _background;
	
	private syvelinIGui3dTextController _textTemperature;
	private syvelinIGui3dTextController _textHumidity;
	
	private syvelinIGui3dButtonController _temperature;
	private syvelinIGui3dButtonController _humidity;
	
	private syvelinIGui3dTunerController _setPoint;
	private syvelinIGui3dTunerController _speedPoint;
	
	private syvelinIGui3dButtonController _setPointWeekButton;
	private syvelinIGui3dTunerWeekController _setPointWeek;
	
	private syvelinIGui3dButtonsBoxController _season;
	private syvelinIGui3dButtonsBoxController _fanSpeed;
	private syvelinIGui3dButtonsBoxController _mode;
	
	private syvelinIGui3dButtonController _workStatus;
	
	public syvelinIGui3dItem item{ get{ return _baseItem; } }
	public syvelinIGui3dMeshText text{ get{ return _textItem; } }
	
	public syvelinIGui3dButtonController temperature{ get{ return _temperature; } }
	public syvelinIGui3dButtonController humidity{ get{ return _humidity; } }
	
	public syvelinIGui3dTunerController setPoint{ get{ return _setPoint; } }
	public syvelinIGui3dTunerController speedPoint{ get{ return _speedPoint; } }
	
	public syvelinIGui3dButtonController setPointWeekButton{ get{ return _setPointWeekButton; } }
	public syvelinIGui3dTunerWeekController setPointWeek{ get{ return _setPointWeek; } }
	
	public syvelinIGui3dButtonsBoxController season{ get{ return _season; } }
	public syvelinIGui3dButtonsBoxController fanSpeed{ get{ return _fanSpeed; } }
	public syvelinIGui3dButtonsBoxController mode{ get{ return _mode; } }
	
	public syvelinIGui3dButtonController workStatus{ get{ return _workStatus; } }
	
	public float zHeight{ get{ return 0; } }
	
	
	/// <summary>
	/// Public entry for a re-layout; it does the same work as a screen or size change.
	/// </summary>
	public void Update(){
		update_presentation();
	}
	
	#region MonoBehaviour Methods

	/// <summary>
	/// The MonoBehaviour passed in hosts the widget, and its GameObject becomes the parent of every
	/// child built here.
	/// </summary>
	public void onAwake (MonoBehaviour behaviour)
	{
		_behaviour = behaviour;
		GameObject oObj = _behaviour.gameObject;

		// Shared local offset that sets each child 0.01 off the panel plane along negative z.
		Vector3 _textOffsetZ = new Vector3( 0, 0, -0.01f );
		
		_baseItem = new syvelinGui3dItem();
		// Init binds the base item to this object's BoxCollider and to this controller, and the
		// callbacks registered next hang off it.
		_baseItem.Init( oObj, oObj.GetComponent<BoxCollider>(), this );
		_baseItem.onScreenChangedCallback += onScreenChanged;
		_baseItem.onLayerChangedCallback += onLayerChanged;
		_baseItem.onSizeChangedCallback += onSizeChanged;
		
		_baseItem.mesh.color = syvelinGui3dSystem.backgroundColorWidget;
		_baseItem.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
		_baseItem.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;
		// Rebuilds the mesh so the colour and corner settings just assigned take effect.
		_baseItem.mesh.Update();
		
		_textItem = new syvelinGui3dMeshText();
		_textItem.Init();
		_textItem.text = "Clima";
		_textItem.anchor = TextAnchor.UpperCenter;
		_textItem.color = syvelinGui3dSystem.fontColor;
		_textItem.gameObject.transform.parent = oObj.transform;
		_textItem.gameObject.transform.localPosition = _textOffsetZ;
		
		// A 10 x 10 modal region that stays inactive until the week popup opens; it then sits
		// behind the popup and catches focus outside it.
		_background = syvelinGui3dSystem.Create3dBackground().syvelinController;
		_background.item.gameObject.name = "_background";
		_background.item.mesh.color = syvelinGui3dSystem.modalRegionColor;
		_background.item.size = new Vector3( 10.0f, 10.0f, 0.0f );
		_background.item.transform.parent = oObj.transform;
		_background.item.transform.localPosition = _textOffsetZ;
		_background.item.isActive = false;
		
		_textTemperature = syvelinGui3dSystem.Create3dText().syvelinController;
		_textTemperature.item.gameObject.name = "_textTemperature";
		// The label takes no input and has a transparent mesh, so only its text shows.
		_textTemperature.item.isInteractive = false;
		_textTemperature.item.mesh.isTrasparent = true;
		_textTemperature.item.transform.parent = oObj.transform;
		_textTemperature.item.transform.localPosition = _textOffsetZ;
		_textTemperature.text.text = "Temperature";
		_textTemperature.text.Update();
		
		_temperature = syvelinGui3dSystem.Create3dButton().syvelinController;
		_temperature.item.gameObject.name = "_temperature";
		_temperature.text.anchor = TextAnchor.MiddleCenter;
		// Placeholder reading that stays until other code sets the text.
		_temperature.text.text = "0.0 °C";
		_temperature.text.Update();
		// The readout is built as a button but made non-interactive and transparent, so it works
		// as a plain text display.
		_temperature.item.isInteractive = false;
		_temperature.item.mesh.isTrasparent = true;
		_temperature.item.transform.parent = oObj.transform;
		_temperature.item.transform.localPosition = _textOffsetZ;
	}

	/// <summary>
	/// Terminates only the base item, which the callbacks registered in onAwake are attached to.
	/// </summary>
	public void onDestroy(){
		_baseItem.Term();
	}

	#endregion
	private void onScreenChanged( float w, float h ) {
		update_presentation();
	}
	/// <summary>
	/// Copies the panel's new layer onto the title text and both temperature items so they render
	/// and raycast with the panel.
	/// </summary>
	private void onLayerChanged( GameObject oObj, int previousLayer ) {
		GameObject textObj = _textItem.gameObject;
		int layer = oObj.layer;
		
		_temperature.item.layer = layer;
		_textTemperature.item.layer = layer;
		
		textObj.layer = layer;
	}
	private void onSizeChanged( syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize ) {
		update_presentation();
	}
	
	/// <summary>
	/// Status 0 copies the tuner's ON button look (colour, texture, offset, size) onto the week
	/// button, and 1 copies the OFF look; any other status leaves the button unchanged.
	/// </summary>
	private void setPointWeek_change( int status ) {
		switch( status ) {
		case 0: // ON
			_setPointWeekButton.item.mesh.color = _setPointWeek.btnOn.item.mesh.color;
			_setPointWeekButton.item.mesh.texture = _setPointWeek.btnOn.item.mesh.texture;
			_setPointWeekButton.item.mesh.textureOffset = _setPointWeek.btnOn.item.mesh.textureOffset;
			_setPointWeekButton.item.mesh.textureSize = _setPointWeek.btnOn.item.mesh.textureSize;
			break;
		case 1: // OFF
			_setPointWeekButton.item.mesh.color = _setPointWeek.btnOff.item.mesh.color;
			_setPointWeekButton.item.mesh.texture = _setPointWeek.btnOff.item.mesh.texture;
			_setPointWeekButton.item.mesh.textureOffset = _setPointWeek.btnOff.item.mesh.textureOffset;
			_setPointWeekButton.item.mesh.textureSize = _setPointWeek.btnOff.item.mesh.textureSize;
			break;
		}
	}
	/// <summary>
	/// Opens the week tuner as a centred popup over a modal background.
	/// </summary>
	private void setPointWeekButton_onClicked( syvelinIGui3dButtonController oBtn ) {
		_setPointWeek.item.isActive = true;
		Vector3 worldViewDelta = syvelin.Unity.Gui.System.mainCamera.worldViewDelta;
		Vector3 parentScale = _setPointWeek.item.transform.lossyScale;
		Vector3 localScale = _setPointWeek.item.transform.localScale;
		// Dividing local scale by world scale gives a world scale of 1 on each axis: local 1 under
		// a parent scale of 0.5 gives lossy 0.5, so local becomes 2 and the world scale becomes 1.
		localScale.x = localScale.x / parentScale.x;
		localScale.y = localScale.y / parentScale.y;
		localScale.z = localScale.z / parentScale.z;
		_setPointWeek.item.transform.localScale = localScale;
		// The popup is as wide as the camera's visible world width less 0.2, and 1.5 high.
		_setPointWeek.item.size = new Vector3( worldViewDelta.x - 0.2f, 1.5f, 0 );
		_setPointWeek.item.AlignToScreen( syvelinAlignUtility.EMode.Center );
		_setPointWeek.Update();
		// Runs after Update so today's entry is picked on the resized layout.
		_setPointWeek.SelectToday();
		_background.item.isActive = true;
		_background.item.AlignToScreen( syvelinAlignUtility.EMode.Center );
		Vector3 backgroundLocalPosition = _background.item.transform.localPosition;
		// Puts the background 0.01 further along z than the popup, the opposite side from the
		// -0.01 child offsets, so it lies behind the popup.
		backgroundLocalPosition.z = _setPointWeek.item.transform.localPosition.z + 0.01f;
		_background.item.transform.localPosition = backgroundLocalPosition;
		// A new handler is added on each open and clears the whole focus callback when it fires,
		// so it runs once: it closes the popup and hides the background.
		_background.item.selectionCallbacks.onFocusCallback += delegate(syvelinSelectionManager.SelectionData oData) {
			setPointWeek_on_close();
			_background.item.selectionCallbacks.onFocusCallback = null;
			_background.item.isActive = false;
			};
	}
	/// <summary>
	/// Leaves edit mode before hiding so the tuner is not left editing while inactive.
	/// </summary>
	private void setPointWeek_on_close() {
		_setPointWeek.edit = false;
		_setPointWeek.item.isActive = false;
	}

	/// <summary>
	/// Recomputes the layout from the base size; the ordering matters because the title must be
	/// updated before its textBounds are read.
	/// </summary>
	private void update_presentation(){
		_baseItem.mesh.Update();
		
		_textItem.containerSize = _baseItem.size;
		// Insets the title by the corner radius to the right and downward so it clears the rounded
		// corner.
		_textItem.offset = new Vector3( _baseItem.mesh.cornerRadius, -_baseItem.mesh.cornerRadius, 0 );
		_textItem.Update();
		
		// Holds the full corner radius, which is used as the horizontal inset.
		float halfCornerSize = _baseItem.mesh.cornerRadius;
		
		Vector3 textheight = _textItem.textBounds.size;
		Vector3 size = _baseItem.size;
		Vector3 buttonSize = Vector3.zero;
		Vector3 _textOffset = Vector3.zero;
		
		// For example, a 4 x 3 panel with radius 0.1 gives a label 1.9 wide and 0.3 high.
		buttonSize.x = size.x * 0.5f - halfCornerSize;
		buttonSize.y = size.y * 0.1f;
		
		_textTemperature.item.size = buttonSize;
		
		// Keeps the label's existing z of -0.01 and moves it to x = radius and y = minus the title
		// height, just under the title.
		_textOffset = _textTemperature.item.transform.localPosition;
		_textOffset.x = halfCornerSize;
		_textOffset.y = -textheight.y;
		_textTemperature.item.transform.localPosition = _textOffset;
	}
}
