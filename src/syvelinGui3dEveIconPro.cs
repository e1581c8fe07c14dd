/*
 * Shows a button made of a clickable but fully transparent base button with a label at its bottom,
 * plus a non-interactive child button in front of it that shows an icon image. The base button's
 * press, release, lost-click and click callbacks swap the child's texture, offset and size between
 * the normal and the selected set held in an IconTexture. iconState records the selection; clicks
 * can only turn it on, while setIconState can set it either way. update_presentation fits the icon
 * into the space above the label, keeps it horizontally centred, and gives the child its first
 * texture.
 */
using syvelin.Unity.Gui;
using UnityEngine;

/// <summary>
/// Holds two appearance sets, normal and selected, each with a texture, its UV size and offset, and
/// a colour; the controller copies these onto the icon mesh.
/// </summary>
public class IconTexture
{
    /******************/
    /* public methods */
    /******************/
    public Texture2D icon
    {
        get { return _icon; }
        set { _icon = value; }
    }

    public Vector2 iconTextureSize
    {
        get { return _iconTextureSize; }
        set { _iconTextureSize = value; }
    }

    public Vector2 iconTextureOffset
    {
        get { return _iconTextureOffset; }
        set { _iconTextureOffset = value; }
    }

    /// <summary>
    /// Applied to the icon mesh only by update_presentation, together with the first normal
    /// texture; switching textures later never changes the colour.
    /// </summary>
    public Color iconColor
    {
        get { return _iconColor; }
        set { _iconColor = value; }
    }

    public Texture2D iconSelected
    {
        get { return _iconSelected; }
        set { _iconSelected = value; }
    }

    public Vector2 iconSelectedTextureSize
    {
        get { return _iconSelectedTextureSize; }
        set { _iconSelectedTextureSize = value; }
    }

    public Vector2 iconSelectedTextureOffset
    {
        get { return _iconSelectedTextureOffset; }
        set { _iconSelectedTextureOffset = value; }
    }

    public Color iconColorSelected
    {
        get { return _iconSelectedColor; }
        set { _iconSelectedColor = value; }
    }

    /*********/
    /* field */
    /*********/
    private Texture2D _icon                     = null;
    private Texture2D _iconSelected             = null;
    private Color     _iconColor;
    private Color     _iconSelectedColor;
    private Vector2   _iconTextureSize          = Vector2.zero;
    private Vector2   _iconTextureOffset        = Vector2.zero;
    private Vector2   _iconSelectedTextureSize   = Vector2.zero;
    private Vector2   _iconSelectedTextureOffset = Vector2.zero;
}

/*************************************/
/* Public class - syvelinGui3dEveIconPro */
/*************************************/
public class syvelinGui3dEveIconProController : syvelinIGui3dBaseController, syvelinIGui3dEveIconProController
{
    /*********/
    /* field */
    /*********/
    // internal reference to behaviour
    private MonoBehaviour _behaviour;
    
    // base is holder of the Behaviour class
    private syvelinGui3dButtonProController _baseItem = new syvelinGui3dButtonProController();

    //  Image of icon  
    private syvelinIGui3dButtonProController _iconLetterBox; 

    // Icons
    private IconTexture _icons                    = null;

    // selection state of the icon
    private bool iconState = false;

    // Variable for save unique id of the button
    private int _iconID = 0;

    // Allow or not allow click the button and active the iconState
    private bool _isSelectable = true;

    // variable of ZHeight
    private float _zHeight = 0.0f;

    /// <summary>
    ///  Allow or not the selection of the Icon
    /// </summary>
    public bool isSelectable
    {
        // When false, clicks and setIconState leave iconState and the textures untouched, but a
        // press still shows the selected texture and the release restores the normal one.
        get { return _isSelectable; }
        set { _isSelectable = value; }
    }

    /// <summary>
    /// Id of the Icon
    /// </summary>
    public int iconID
    {
        get { return _iconID; }
        set { _iconID = value; }
    }

    
    public syvelinIGui3dItem item
    {
        get { return _baseItem.item; }
    }

    public syvelinIGui3dMeshText text
    {
        get { return _baseItem.text; }
    }

    /// <summary>
    /// Returns -0.001, the z offset of the icon child inside the base item; the base button's own
    /// zHeight is not added.
    /// </summary>
    public float zHeight
    {
        get { return _zHeight; }
    }

    public IconTexture icons
    {
        get { return _icons; }
        set { _icons = value; }
    }

    public syvelinIGui3dButtonProController content
    {
        get { return _iconLetterBox; }
    }

    /// <summary>
    /// Update presentation
    /// </summary>
    public void Update()
    {
        update_presentation();
    }

    /// <summary>
    /// Called by MonoBeavior Awake
    /// </summary>
    /// <param name="behaviour"> Parent MonoBehaviour </param>
    public void onAwake(MonoBehaviour behaviour)
    {
        // define variable for set position of the button
        Vector3 localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        // Replaces any IconTexture assigned before Awake, so icons must be set after this runs.
        _icons = new IconTexture();
        _behaviour            = behaviour;
        
        GameObject gameObject  = _behaviour.gameObject;
        
        _baseItem.onAwake(behaviour);
        
        // Screen and size changes rebuild the layout, while layer and transparency changes are
        // copied onto the icon child.
        _baseItem.item.onScreenChangedCallback   += onScreenChanged;
        _baseItem.item.onLayerChangedCallback    += onLayerChanged;
        _baseItem.item.onSizeChangedCallback     += onSizeChanged;
        _baseItem.item.onTransparencyCallback    += onTransparencyChanged;

        _baseItem.item.transform.localPosition    = localPosition;
        _baseItem.item.mesh.texture               = null;

        // With no texture and zero alpha the base mesh draws nothing, so only the label and the
        // icon child show.
        _baseItem.item.mesh.color                 = new Color(0f, 0f, 0f, 0f);

        // Puts the label 0.001 further along negative z so it does not share a depth with the base
        // mesh.
        _baseItem.text.transform.localPosition    = new Vector3(_baseItem.text.transform.localPosition.x, _baseItem.text.transform.localPosition.y , _baseItem.text.transform.localPosition.z - 0.001f);
        _baseItem.onGfxStateCallback              = delegate(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)
        {
        };
        _baseItem.text.anchor = TextAnchor.LowerCenter;

        // Pressing always shows the selected texture, whatever iconState or isSelectable hold.
        _baseItem.onDownCallback = delegate(syvelinIGui3dButtonProController sender)
        {
             _iconLetterBox.item.mesh.texture       = _icons.iconSelected;
             _iconLetterBox.item.mesh.textureOffset = _icons.iconSelectedTextureOffset;
             _iconLetterBox.item.mesh.textureSize   = _icons.iconSelectedTextureSize;
        };
		
        _baseItem.onUpCallback = delegate(syvelinIGui3dButtonProController sender)
        {
            // Restores the normal texture only while not selected, so a selected icon keeps its
            // selected look after release.
            if ( iconState == false )
            {
                _iconLetterBox.item.mesh.texture   = _icons.icon;
                _iconLetterBox.item.mesh.textureOffset = _icons.iconTextureOffset;
                _iconLetterBox.item.mesh.textureSize   = _icons.iconTextureSize;
            }
        };

        _baseItem.onLostClickCallback = delegate(syvelinIGui3dButtonProController sender)
        {
            // Same rule as release: a pointer that leaves while pressing restores the normal
            // texture unless the icon is selected.
            if ( iconState == false )
            {
                _iconLetterBox.item.mesh.texture       = _icons.icon;
                _iconLetterBox.item.mesh.textureOffset = _icons.iconTextureOffset;
                _iconLetterBox.item.mesh.textureSize   = _icons.iconTextureSize;
            }
        };

        _baseItem.onClickedCallback = delegate(syvelinIGui3dButtonProController sender)
        {
            // Clicks can only select. Once iconState is true, further clicks do nothing, and only
            // setIconState(false) clears it, so the toggle below always yields true.
            if(_isSelectable && iconState == false)
            {
                iconState = !iconState;
        
                _iconLetterBox.item.mesh.texture       = _icons.iconSelected;
                _iconLetterBox.item.mesh.textureOffset = _icons.iconSelectedTextureOffset;
                _iconLetterBox.item.mesh.textureSize   = _icons.iconSelectedTextureSize;
            }
        };

        /*** Icon of button ***/
        localPosition.z -= 0.001f;
        // Parenting to the base item makes the icon follow its moves; with isInteractive false it
        // ignores input, and only the base button's callbacks change its texture.
        _iconLetterBox   = syvelin.Unity.Gui.System.CreateButton();
        _iconLetterBox.item.transform.parent = _baseItem.item.transform;
        _iconLetterBox.onGfxStateCallback    = delegate(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)
        {   
        };
        
        _iconLetterBox.item.transform.localPosition = localPosition;
        _iconLetterBox.item.isInteractive      = false;
        // A null texture here lets update_presentation apply the normal icon on its first refresh
        // after icons are set.
        _iconLetterBox.item.mesh.texture       = null;

        /* save transform z */
        _zHeight = localPosition.z; 
    }
    
    /// <summary>
    /// Only the base button is torn down here.
    /// </summary>
    public void onDestroy()
    {
        _baseItem.onDestroy();
    }

	/// <summary>
	/// Event method, called when the screen resolution is changed
	/// </summary>
	/// <param name="w">width</param>
	/// <param name="h">height</param>
	private void onScreenChanged(float w, float h)
	{
		update_presentation();
    }

	/// <summary>
	/// Event method, called when the layer is changed
	/// </summary>
	/// <param name="oObj">The GameObject</param>
	/// <param name="previousLayer">Original layer</param>
	private void onLayerChanged(GameObject oObj, int previousLayer)
	{
        // Both items take the layer oObj now has, not previousLayer.
        _iconLetterBox.item.layer
		= _baseItem.item.layer
			= (oObj.layer);
	}

    /// <summary>
    /// Event method, called when the size is changed
    /// </summary>
    /// <param name="oObj">3D GUI Item</param>
    /// <param name="newSize">New size</param>
    /// <param name="previousSize">Original size</param>
    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
	{
		update_presentation();
	}
	
	/// <summary>
	/// Event method, called when the transparency of the button is changed.
	/// </summary>
	/// <param name="transparency"></param>
	private void onTransparencyChanged(float transparency)
	{
        _iconLetterBox.item.transparency = 
		_baseItem.item.transparency      = transparency;    
    }

	/// <summary>
	/// Refresh the button
	/// </summary>
	private void update_presentation()
    {
        // The child's text is cleared on every refresh, so it shows only an image and the base
        // button carries the label.
        _iconLetterBox.text.text = string.Empty;
        // With the LowerCenter anchor, this lifts the label by half its own height.
        _baseItem.text.offset = new Vector3(0f, _baseItem.text.textBounds.size.y / 2f, 0f);

        Vector3 iconSize = _baseItem.item.size;
        // The icon may use only the height left above the label: for a 1 by 1 item and a 0.2 tall
        // label, the area is 1 by 0.8, and LetterBox fits the child's current size into it.
        iconSize.y = iconSize.y - _baseItem.text.textBounds.size.y;
        _iconLetterBox.item.size = syvelinMathUtility.LetterBox(iconSize, _iconLetterBox.item.size);
        
        Vector3 position = _iconLetterBox.item.transform.localPosition;
        	{

                // Centres the icon horizontally: a 0.8 wide icon in a 1 wide item gets x = (1 -
                // 0.8) / 2 = 0.1.
                position.x = (_baseItem.item.size.x - _iconLetterBox.item.size.x) / 2.0f;  //Position on X axis
                position.y = 0f;
                _iconLetterBox.item.transform.localPosition = position;	

                /* set Icon into */
                if (_icons.icon != null && _iconLetterBox.item.mesh.texture == null)
                {
                    // Reached only while the child has no texture and a normal icon exists, so it
                    // runs once; later refreshes leave the texture chosen by the callbacks or
                    // setIconState.
                    _iconLetterBox.item.mesh.texture       = _icons.icon;
                    _iconLetterBox.item.mesh.textureOffset = _icons.iconTextureOffset;
                    _iconLetterBox.item.mesh.textureSize   = _icons.iconTextureSize;
                    _iconLetterBox.item.mesh.color         = _icons.iconColor;

                 }
            }
    }

    /// <summary>
    /// Set the selection state of the icon
    /// </summary>
    /// <param name="isActive"></param>
    public void setIconState(bool isActive)
    {
        // Calls are ignored while the icon is not selectable, so iconState cannot change then.
        if(_isSelectable == true)
        {
            if (isActive == true)
            {
                _iconLetterBox.item.mesh.texture    = _icons.iconSelected;
                _iconLetterBox.item.mesh.textureOffset = _icons.iconSelectedTextureOffset;
                _iconLetterBox.item.mesh.textureSize   = _icons.iconSelectedTextureSize;
            }
            else
            {
                _iconLetterBox.item.mesh.texture       = _icons.icon;
                _iconLetterBox.item.mesh.textureOffset = _icons.iconTextureOffset;    
                _iconLetterBox.item.mesh.textureSize   = _icons.iconTextureSize;
            }

            iconState = isActive;
        }
    }

}

/// Unity component
public class syvelinGui3dEveIconPro : MonoBehaviour
{
    /*********/
    /* field */
    /*********/
    private syvelinGui3dEveIconProController _controller = new syvelinGui3dEveIconProController();

    /****************/
    /* Button class */
    /****************/
    public syvelinIGui3dEveIconProController syvelinController
    {
        get { return _controller; }
    }
    
    /******************/
    /* Event Function */
    /******************/
    private void Awake()
    {
        // Turns off Unity's OnGUI layout pass, since this component draws through meshes.
        useGUILayout = false;

        // Builds the whole icon button as soon as the component wakes.
        _controller.onAwake(this);
    }
    
    private void OnDestroy()
    {
        _controller.onDestroy();
    }

}
