/*
 * Colour picker widget made of a textured colour-map button above side-by-side white and black
 * buttons. Pointer down, move and click on the map sample the texture at the hit's UV coordinate,
 * while white and black clicks set fixed colours. Every change goes through set_color, which
 * stores the colour, tints the panel at half alpha and fires onChangeCallback; down and up also
 * fire their own callbacks. A static table of 12 preset colours is shared by all instances.
 */
using UnityEngine;
using syvelin;
using syvelin.Unity;
using syvelin.Unity.Gui;

public class syvelinGui3dColorController : syvelinIGui3dBaseController, syvelinIGui3dColorController{
	
	private syvelinGui3dItem _baseItem;
	private syvelinGui3dMeshText _textItem;
	
	private syvelinIGui3dButtonController _colorMap;
	private syvelinIGui3dButtonController _colorWhite;
	private syvelinIGui3dButtonController _colorBlack;
	private MeshCollider _colorMapCollider;
	
	private syvelinColorOnChangeCallback _onColorChangeUpCallBack;
	private syvelinColorOnChangeCallback _onColorChangeDownCallBack;
	private syvelinColorOnChangeCallback _onColorChangeCallBack;
	
	/// <summary>
	/// The last picked colour with its own alpha; only the panel tint is forced to alpha 0.5.
	/// </summary>
	Color _color = Color.black;
	
	public syvelinIGui3dItem item{ get{ return _baseItem; } }
	public syvelinIGui3dMeshText text{ get{ return _textItem; } }
	
	public syvelinIGui3dButtonController white{ get{ return _colorWhite; } }
	public syvelinIGui3dButtonController black{ get{ return _colorBlack; } }
	
	public float zHeight{ get{ return 0; } }
	
	#region static methods
	/// <summary>
	/// Ids outside 0 to 11 are ignored silently.
	/// </summary>
	public static void SetPresetColor( int id, Color color ) {
		if( id > -1 && id < _presets.Length ) {
			_presets[id] = color;
			Console.WriteLine( "Color "+id+" = "+_presets[id] );
		}
	}
	/// <summary>
	/// An out-of-range id returns black.
	/// </summary>
	public static Color GetPresetColor( int id, Color color ) {
		if( id > -1 && id < _presets.Length ) {
			return _presets[id];
		}
		return Color.black;
	}
	/// <summary>
	/// Shared by every instance; unset slots hold the default Color of all zeros.
	/// </summary>
	private static Color[] _presets = new Color[12];
	#endregion
	
	public void SetColor(Color color) {
		set_color(color);
	}
	public Color GetColor() {
		return _color;
	}
	
	public syvelinColorOnChangeCallback onChangeUpCallback{ get{ return _onColorChangeUpCallBack; } set{ _onColorChangeUpCallBack = value; } }
	public syvelinColorOnChangeCallback onChangeDownCallback{ get{ return _onColorChangeDownCallBack; } set{ _onColorChangeDownCallBack = value; } }
	public syvelinColorOnChangeCallback onChangeCallback{ get{ return _onColorChangeCallBack; } set{ _onColorChangeCallBack = value; } }
	
	#region implmenteted functions
	public void Update(){
		update_presentation();
	}
	#endregion
	
	#region MonoBehaviour Methods
	/// <summary>
	/// Builds the panel, its title and the three buttons under oObj, then lays them out once.
	/// </summary>
	public void onAwake(GameObject oObj){
		_baseItem = new syvelinGui3dItem();
		_baseItem.Init( oObj, oObj.GetComponent<BoxCollider>(), this );
		_baseItem.onScreenChangedCallback += onScreenChanged;
		_baseItem.onLayerChangedCallback += onLayerChanged;
		_baseItem.onSizeChangedCallback += onSizeChanged;
		_baseItem.mesh.color = syvelinGui3dSystem.backgroundColor;
		_baseItem.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
		_baseItem.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;
		_baseItem.mesh.Update();
		
		_textItem = new syvelinGui3dMeshText();
		_textItem.Init();
		_textItem.anchor = TextAnchor.UpperCenter;
		_textItem.color = syvelinGui3dSystem.fontColor;
		_textItem.gameObject.transform.parent = oObj.transform;
		_textItem.gameObject.transform.localPosition = new Vector3( 0, 0, -0.01f );
		
		#region color map
		syvelinGui3dButton colorMapBtn = syvelinGui3dSystem.Create3dButton();
		GameObject objColorMap = colorMapBtn.gameObject;
		objColorMap.name = "_colorMap";
		// A MeshCollider is needed because Unity fills RaycastHit.textureCoord only for hits on a
		// MeshCollider, and sampling depends on that UV.
		_colorMapCollider = objColorMap.AddComponent<MeshCollider>();
		objColorMap.transform.parent = oObj.transform;
		objColorMap.transform.localPosition = new Vector3( 0, 0, -0.01f );
		_colorMap = colorMapBtn.syvelinController;
		// Button behaviour is turned off while the selectable stays enabled; the map is driven by
		// the selection callbacks registered below instead.
		_colorMap.item.isInteractive = false;
		_colorMap.item.selectable.enabled = true;
		_colorMap.item.mesh.color = Color.white;
		_colorMap.item.mesh.texture = syvelinGui3dSystem.colorMapTexture;
		_colorMap.item.selectionCallbacks.onClickedCallback += colormap_on_clicked;
		_colorMap.item.selectionCallbacks.onDownCallback += colormap_on_down;
		_colorMap.item.selectionCallbacks.onUpCallback += colormap_on_up;
		_colorMap.item.selectionCallbacks.onMoveCallback += colormap_on_move;
		#endregion
		
		#region white color
		syvelinGui3dButton colorWhiteBtn = syvelinGui3dSystem.Create3dButton();
		GameObject objColorWhite = colorWhiteBtn.gameObject;
		objColorWhite.name = "_colorWhite";
		objColorWhite.transform.parent = oObj.transform;
		objColorWhite.transform.localPosition = new Vector3( 0, 0, -0.01f );
		_colorWhite = colorWhiteBtn.syvelinController;
		_colorWhite.item.mesh.color = Color.white;
		_colorWhite.onClickedCallback += colorwhite_on_clicked;
		#endregion
		
		#region black color
		syvelinGui3dButton colorBlackBtn = syvelinGui3dSystem.Create3dButton();
		GameObject objColorBlack = colorBlackBtn.gameObject;
		objColorBlack.name = "_colorBlack";
		objColorBlack.transform.parent = oObj.transform;
		objColorBlack.transform.localPosition = new Vector3( 0, 0, -0.01f );
		_colorBlack = colorBlackBtn.syvelinController;
		_colorBlack.item.mesh.color = Color.black;
		_colorBlack.onClickedCallback += colorblack_on_clicked;
		#endregion
		
		// Initial layout, which also gives the MeshCollider its first mesh.
		update_presentation();
	}
	
	public void onDestroy(){
		_baseItem.Term();
	}
	#endregion
	
	#region Events
	void onScreenChanged( float w, float h ) {
		update_presentation();
	}
	
	/// <summary>
	/// Copies the panel's new layer onto all three buttons and the title so they render and raycast
	/// together.
	/// </summary>
	void onLayerChanged( GameObject oObj, int previousLayer ) {
		GameObject textObj = _textItem.gameObject;
		int layer = oObj.layer;
		
		_colorBlack.item.gameObject.layer = layer;
		_colorWhite.item.gameObject.layer = layer;
		_colorMap.item.gameObject.layer = layer;
		
		textObj.layer = layer;
	}
	
	void onSizeChanged( syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize ) {
		update_presentation();
	}
	
	void colorwhite_on_clicked(syvelinIGui3dButtonController oBtn){
		set_color(Color.white);
	}
	
	void colorblack_on_clicked(syvelinIGui3dButtonController oBtn){
		set_color(Color.black);
	}
	
	void colormap_on_clicked(syvelinSelectionManager.SelectionData oData){
		update_hit_color(oData.selectionManager.syvelinHitInfo);
	}
	void colormap_on_down(syvelinSelectionManager.SelectionData oData){
		update_hit_color(oData.selectionManager.syvelinHitInfo);
		// Sampling runs first, so the down callback receives the colour under the pointer.
		if(_onColorChangeDownCallBack != null) _onColorChangeDownCallBack(_color);
	}
	void colormap_on_up(syvelinSelectionManager.SelectionData oData){
		// Up does not resample and reports the colour from the last down or move.
		if( _onColorChangeUpCallBack != null ) _onColorChangeUpCallBack(_color);
	}
	void colormap_on_move(syvelinSelectionManager.SelectionData oData){
		update_hit_color(oData.selectionManager.syvelinHitInfo);
	}
	#endregion
	
	void set_color(Color value) {
		_color = value;
		// Color is a struct, so setting alpha to 0.5 changes only the local copy used for the
		// tint; _color and the callback keep the sampled alpha.
		value.a = 0.5f;
		_baseItem.mesh.color = value;
		if(_onColorChangeCallBack != null) _onColorChangeCallBack(_color);
	}
	
	void update_hit_color(RaycastHit oHit) {
		// Hits on any other object are ignored. GetPixelBilinear takes the 0 to 1 UV and blends
		// neighbouring texels.
		if(oHit.transform.gameObject == _colorMap.item.gameObject){
			set_color( _colorMap.item.mesh.texture.GetPixelBilinear( oHit.textureCoord.x, oHit.textureCoord.y ) );
		}
	}
	
	void update_presentation(){
		// Inactive panels skip layout.
		if( !_baseItem.gameObject.activeSelf ) return;
		
		_textItem.containerSize = _baseItem.size;
		_textItem.Update();
		
		// Insets are multiples of half the radius, so the map's side margin, 10 halves, equals
		// five radii.
		float halfCornerSize = _baseItem.mesh.cornerRadius*0.5f;
		float elementMargin = 0.01f;
		
		Vector3 size = _baseItem.size;
		// For a 2 x 1 panel with radius 0.04, the half radius is 0.02, so the map is 1.6 wide and
		// 0.7 high and starts at x 0.2, just below the title.
		Vector3 buttonSize = new Vector3( size.x - halfCornerSize*20, _baseItem.size.y * 0.7f, 0 );
		Vector3 currentPosition = new Vector3( halfCornerSize*10, -_textItem.textBounds.size.y, -0.01f );
		
		_colorMap.item.size = buttonSize;
		_colorMap.item.transform.localPosition = currentPosition;
		
		// Clearing before reassigning makes the collider take up the resized mesh; otherwise hits
		// would still use the old shape.
		_colorMapCollider.sharedMesh = null;
		_colorMapCollider.sharedMesh = _colorMap.item.mesh.mesh;
		
		// Moves down past the map plus a 0.01 margin for the white and black row.
		currentPosition.y = currentPosition.y + -(elementMargin + buttonSize.y);
		
		// In the 2 x 1 example each button is 1.6 x 0.5 - 0.01 = 0.79 wide and 0.2 high.
		buttonSize.x = (buttonSize.x) * 0.5f - elementMargin;
		buttonSize.y = _baseItem.size.y * 0.2f;
		
		_colorWhite.item.size = buttonSize;
		_colorWhite.item.transform.localPosition = currentPosition;
		
		// Shifts by one width plus two margins, so black starts at 0.2 + 0.79 + 0.02 = 1.01,
		// leaving a 0.02 gap.
		currentPosition.x = currentPosition.x + (buttonSize.x + elementMargin*2);
		
		_colorBlack.item.size = buttonSize;
		_colorBlack.item.transform.localPosition = currentPosition;
	}
}
