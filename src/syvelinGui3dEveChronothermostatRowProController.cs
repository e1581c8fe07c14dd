/*
 * Builds a schedule row on top of a shared row base. On wake it creates two small buttons as
 * children of the host object: an on/off switch and a popup button. The row base's screen, size,
 * layer and transparency events keep both buttons laid out, layered and faded with the row, and
 * Update also redoes the layout every frame. The switch state is one bool, flipped by a click or
 * set by setValue, and both paths swap the icon between the normal and selected skins. Listeners
 * receive this row through two callbacks, one for each button.
 */
using UnityEngine;
using syvelin.core.Extensions;

public class syvelinGui3dEveChronothermostatRowProController : syvelinIGui3dBaseController, syvelinIGui3dEveChronothermostatRowProController
{

	/// <summary>
	/// Row base that owns the item and label; this controller only adds the two buttons and passes
	/// its visibility flags through to it.
	/// </summary>
	private syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();

	private MonoBehaviour _behaviour;
	private syvelinIGui3dButtonProController _switch;
	private syvelinIGui3dButtonProController _chronothermostatButton;

	/// <summary>
	/// Popup icon settings, written only by setPopUpIcon.
	/// </summary>
	private Texture2D iconTexture;
	private Color32 iconColor;
	private Vector2 iconTextureSize;
	private Vector2 iconTextureOffset;

	/// <summary>
	/// Switch state, false until a click or setValue changes it; the switch button's own selected
	/// flag follows it only on a click.
	/// </summary>
	private bool _switchState;

	private syvelinGui3dEveChronothermostatRowProEvent _onValueChangeCallback;
	private syvelinGui3dEveChronothermostatRowProEvent _onChronothermostatPopUpClick;
	
	/// <summary>
	/// Z offset given to both buttons at wake and reported through zHeight.
	/// </summary>
	private float _zHeight;

	public syvelinGui3dEveChronothermostatRowProEvent onValueChangeCallback
	{
		get
		{ 
			return _onValueChangeCallback;
		}
		set
		{ 
			_onValueChangeCallback = value;
		}
	}
	
	public syvelinGui3dEveChronothermostatRowProEvent onChronothermostatPopUpClick
	{
		get
		{ 
			return _onChronothermostatPopUpClick;
		}
		set
		{ 
			_onChronothermostatPopUpClick = value;
		}
	}
	
	public bool isFeedbackBarVisible
	{
		get
		{ 
			return _baseItem.isFeedbackBarVisible;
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
			return _baseItem.isArrowSubMenuVisible;
		}
		set
		{
			_baseItem.isArrowSubMenuVisible = value;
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
			return _baseItem.item;}
	}

	public syvelinIGui3dMeshText text
	{
		get
		{
			return _baseItem.text;}
	}

	public float zHeight
	{
		get
		{ 
			return _zHeight;
		}
	}

	/// <summary>
	/// Redoes the button layout every frame, so onAwake must already have created the buttons.
	/// </summary>
	public void Update()
	{
		update_presentation();
	}
	
	public void onAwake(MonoBehaviour behaviour)
	{
		_behaviour = behaviour;
		GameObject controlledObject = _behaviour.gameObject;
		// The base is woken first because the lines below use its item and text.
		_baseItem.onAwake(behaviour);
		_baseItem.item.onScreenChangedCallback += onScreenChanged;
		_baseItem.item.onLayerChangedCallback += onLayerChanged;
		_baseItem.item.onSizeChangedCallback += onSizeChanged;
		_baseItem.item.onTransparencyCallback += onTransparencyChanged;
		_baseItem.text.anchor = TextAnchor.MiddleLeft;
		_baseItem.item.mesh.textureSize = new Vector2(1f, 2f);
		
		// Only the z of this vector is used, placing both buttons 0.001 back from the row in z.
		Vector3 _position = new Vector3(0, 0, -0.001f);
		
		_switch = syvelin.Unity.Gui.System.CreateButton();
		_switch.item.gameObject.transform.parent = controlledObject.transform;
		// Keeps the button's current x and y and sets only z; update_presentation sets x and y
		// later.
		_switch.item.gameObject.transform.localPosition = new Vector3(
			_switch.item.gameObject.transform.localPosition.x, _switch.item.gameObject.transform.localPosition.y, _position.z);
		_switch.text.text = string.Empty;
		_switch.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
		// Get returns a packed Vector4 whose x and y are the texture size and whose z and w are
		// the offset, as the next two lines unpack.
		Vector4 _offsetAndSize = syvelin.Unity.Gui.System.skin.eveIcons.Get("circle");
		_switch.item.mesh.textureSize = new Vector2(_offsetAndSize.x, _offsetAndSize.y);
		_switch.item.mesh.textureOffset = new Vector2(_offsetAndSize.z, _offsetAndSize.w);
		_switch.toggle = true;
		// Assigning an empty handler overwrites any earlier one, so the button's look is set only
		// by the code in this class.
		_switch.onGfxStateCallback = delegate(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)  {};

		_switch.onClickedCallback += delegate(syvelinIGui3dButtonProController sender)  {
			// Flips the state and mirrors it on the button; listeners run before the icon swap, so
			// inside the callback getValue already returns the new state while the old icon still
			// shows.
			_switchState = !_switchState;
			sender.selected = _switchState;
			
			if (_onValueChangeCallback != null) _onValueChangeCallback(this);
			// On uses the selected skin's circle and the selection colour; off goes back to the
			// normal skin and white.
			if (_switchState) {
				_switch.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIconsSelected.texture;
				_offsetAndSize = syvelin.Unity.Gui.System.skin.eveIconsSelected.Get("circle");
				_switch.item.mesh.textureSize = new Vector2(_offsetAndSize.x, _offsetAndSize.y);
				_switch.item.mesh.textureOffset = new Vector2(_offsetAndSize.z, _offsetAndSize.w);
				_switch.item.mesh.color = syvelin.Unity.Gui.System.skin.eveSelectionColor;
			} else {
				_switch.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
				_offsetAndSize = syvelin.Unity.Gui.System.skin.eveIcons.Get("circle");
				_switch.item.mesh.textureSize = new Vector2(_offsetAndSize.x, _offsetAndSize.y);
				_switch.item.mesh.textureOffset = new Vector2(_offsetAndSize.z, _offsetAndSize.w);
				_switch.item.mesh.color = Color.white;
			}
		};

		_chronothermostatButton = syvelin.Unity.Gui.System.CreateButton();
		_chronothermostatButton.item.gameObject.transform.parent = controlledObject.transform;
		_chronothermostatButton.item.gameObject.transform.localPosition = new Vector3(
			_chronothermostatButton.item.gameObject.transform.localPosition.x, _chronothermostatButton.item.gameObject.transform.localPosition.y, _position.z);
		_chronothermostatButton.text.text = string.Empty;
		_chronothermostatButton.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveChronothermostatTexture;
		_chronothermostatButton.item.mesh.color = Color.white;
		_chronothermostatButton.onGfxStateCallback = delegate(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)  {};
		
		// Only passes the click on; what the popup shows is left to the listener.
		_chronothermostatButton.onClickedCallback += delegate(syvelinIGui3dButtonProController sender)  {
			if (_onChronothermostatPopUpClick != null) _onChronothermostatPopUpClick(this);	
		};
		
		_zHeight = _position.z;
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
		// Copies the row's new layer to both buttons so all three render on the same layer.
		_chronothermostatButton.item.layer = 
			_switch.item.layer =
				_baseItem.item.layer = oObj.layer;
	}

	private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
	{
		update_presentation();
	}

	private void onTransparencyChanged(float transparency)
	{
		// One transparency value is applied to the row and both buttons so they fade together.
		_chronothermostatButton.item.transparency =
			_switch.item.transparency =
				_baseItem.item.transparency = transparency;
	}

	/// <summary>
	/// Right-aligns two square buttons, each half a row height from msUtility.CalculateHeightRow on
	/// a side. Example: with a base 10 wide and 2 high and a row height of 1, the size is 0.5. The
	/// switch x is 10 - 0.5 - 0.25 = 9.25 and the popup x is 10 - 1 - 0.5 = 8.5, so the popup sits
	/// left of the switch. Both get y = -1 + 0.25 = -0.75.
	/// </summary>
	private void update_presentation()
	{
		Vector3 vBaseSize = _baseItem.item.size;
		_switch.item.size = new Vector3(vBaseSize.x*0.06f, vBaseSize.x*0.06f, 0f);
		Vector3 _currentPosition = _switch.item.gameObject.transform.localPosition;
		
		_switch.item.size = new Vector3(msUtility.CalculateHeightRow(0f)/2.0f,msUtility.CalculateHeightRow(0f)/2.0f,0);
		
		_switch.item.gameObject.transform.localPosition = new Vector3(
				vBaseSize.x - _switch.item.size.x - _switch.item.size.x * 0.5f,
				-vBaseSize.y/2.0f + _switch.item.size.y/2.0f,
				_currentPosition.z);

		_chronothermostatButton.item.size = _switch.item.size;
		_chronothermostatButton.item.transform.localPosition = new Vector3(
			vBaseSize.x - _switch.item.size.x * 2f - _switch.item.size.x,
			-vBaseSize.y/2.0f + _chronothermostatButton.item.size.y/2.0f,
			_currentPosition.z);
	}

	public void setPopUpIcon(Texture2D texture, Color32 color, Vector2 textureOffset, Vector2 textureSize){
		iconTexture = texture;
		iconColor = color;
		iconTextureOffset = textureOffset;
		iconTextureSize = textureSize;
	}

	/// <summary>
	/// Sets the state and icon without raising onValueChangeCallback and without touching the
	/// button's selected flag.
	/// </summary>
	public void setValue(bool value){
		_switchState = value;
		Vector4 textureOffsetAndSize;
		if (_switchState) {
			_switch.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIconsSelected.texture;
			textureOffsetAndSize = syvelin.Unity.Gui.System.skin.eveIconsSelected.Get("circle");
			_switch.item.mesh.textureSize = new Vector2(textureOffsetAndSize.x, textureOffsetAndSize.y);
			_switch.item.mesh.textureOffset = new Vector2(textureOffsetAndSize.z, textureOffsetAndSize.w);
			_switch.item.mesh.color = syvelin.Unity.Gui.System.skin.eveSelectionColor;
		} else {
			_switch.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
			textureOffsetAndSize = syvelin.Unity.Gui.System.skin.eveIcons.Get("circle");
			_switch.item.mesh.textureSize = new Vector2(textureOffsetAndSize.x, textureOffsetAndSize.y);
			_switch.item.mesh.textureOffset = new Vector2(textureOffsetAndSize.z, textureOffsetAndSize.w);
			_switch.item.mesh.color = Color.white;
		}
	}

	public bool getValue(){
		return _switchState;
	}

}
