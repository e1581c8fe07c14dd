using syvelin.Unity.Gui;
using UnityEngine;

public class syvelinGui3dEveListProController : syvelinIGui3dBaseController, syvelinIGui3dEveListProController
{
    /*********/
    /* field */
    /*********/
    private syvelinGui3dButtonProController _base = new syvelinGui3dButtonProController();
    
    private syvelinIGui3dListProController _list  = null;
    
    private syvelinIGui3dButtonProController _bar = null;

    private syvelinGui3dMesh _back = null;

    private syvelinGui3dMesh _icon = null;
    
    private float        _zHeight             = 0.0f;

    private bool isHide = false;

    private syvelinGui3dEveBackBarProEvent _onBackCallback = null;

    /// <summary>
    /// Scrollable list
    /// </summary>
    public syvelinIGui3dListProController list
    {
        get { return _list; }
        set { _list = value; }
    }

    public syvelinGui3dMesh icon
    {
        get { return _icon; }
        set { _icon = value; }
    }

    public syvelinIGui3dMeshText title
    {
        get { return _bar.text; }
    }

    /// <summary>
    /// Height of Bar Top
    /// </summary>
    public float barHeight
    {
        get { return _bar.item.size.y; }
    }

	/// <summary>
	/// The 3d Item used for spatial representation
	/// </summary>
	public syvelinIGui3dItem item
	{
		get { return _base.item; }
	}

    /// <summary>
    /// The text representation of the button. 
    /// </summary>
    public syvelinIGui3dMeshText text
    {
        get { return _base.text; }
    }

    /// <summary>
    /// zHeight of the item
    /// </summary>
    public float zHeight
    {
        get
        { 
            return _base.zHeight + 
                   _zHeight;
        }
    }

    /// <summary>
    /// Get and set the label of the button.
    /// </summary>
    public string label
    {
        get { return _base.text.text; }
        set { _base.text.text = value; }
    }

    /// <summary>
    /// Callback Back button in Top bar
    /// </summary>
    public syvelinGui3dEveBackBarProEvent onBackCallback
    {
        get { return _onBackCallback; }
        set { _onBackCallback = value; }
    }

    public void Update()
    {
        _base.Update();
        update_presentation();
    }

    /// <summary>
    /// Called by Awake.
    /// </summary>
    /// <param name="behaviour"> The parent MonoBehaviour </param>
    public void onAwake(MonoBehaviour behaviour)
	{
        _base.onAwake(behaviour);

        _base.item.name = "eveRowList";

        _base.onGfxStateCallback                 += onGfxState;
        _base.item.onScreenChangedCallback       += onScreenChanged;
        _base.item.onLayerChangedCallback        += onLayerChanged;
        _base.item.onSizeChangedCallback         += onSizeChanged;
        _base.item.onTransparencyCallback        += onTransparencyChanged;

        _base.text.anchor = TextAnchor.MiddleLeft;
        _base.text.Update();
        _base.item.isInteractive = false;
        _base.item.transform.localPosition = new Vector3(_base.item.transform.localPosition.x, _base.item.transform.localPosition.y, 0.001f);
        _base.text.text                    = string.Empty;
        
        _base.onGfxStateCallback = delegate(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)
        {
        };
        
        _base.item.mesh.texture                  = null;
        _base.item.mesh.color                    = syvelin.Unity.Gui.System.skin.eveListBackgroundColor;

        Vector3 v = Vector3.zero;
        v.z += -0.001f;

        /*** Top bar ***/
        _bar                                     = syvelin.Unity.Gui.System.CreateButton();
        _bar.item.transform.parent               = _base.item.transform;
        _bar.item.name                           = "bar";       
        _bar.onGfxStateCallback                  += onGfxState;
        _bar.text.anchor                         = TextAnchor.MiddleLeft;
        _bar.text.Update();

        _bar.item.transform.localPosition        = new Vector3(v.x, v.y, -0.014f);
        _bar.text.fontSize                       = msUtility.CalculateHeightRow(0f) * 0.3f;

        _bar.item.mesh.texture  = syvelin.Unity.Gui.System.skin.eveBarBackground;
        _bar.item.mesh.color    = Color.white;

        /*** List of the Children ***/
        v.z                             += -0.001f;
        _list                            = syvelin.Unity.Gui.System.CreateList();
        _list.item.mesh.isEmpty          = true;
        _list.horizontal                 = false;
        _list.item.AlignToScreen(syvelinAlignUtility.EMode.TopLeft);
        _list.scrollBar.item.isActive    = true;
        _list.outline                    = false;
        _list.item.name                  = "list";

		_list.item.transform.parent        = _base.item.transform;

		_list.item.transform.localPosition = new Vector3(v.x, v.y, -0.001f);
        _list.item.mesh.Update();

        /*** Arrow icon for bar ***/
        v.z += -0.001f;

        GameObject backIcon = new GameObject("arrowBack");
        backIcon.transform.parent   = _bar.item.transform;
        backIcon.transform.localPosition = v;  
        _back                       = new syvelinGui3dMesh();
        _back.Init(backIcon);
        _back.gameObject.name       = "backArrow";
        _back.color                 = Color.white;
        _back.texture               = syvelin.Unity.Gui.System.skin.icons.texture;
        Vector4 backArrow           = syvelin.Unity.Gui.System.skin.icons.Get("arrow_right");
        _back.textureSize           = new Vector2(backArrow.x, backArrow.y);
        _back.textureOffset         = new Vector2(backArrow.z, backArrow.w);
        _back.RotateUV(180f);
        
        _back.Update();

        _bar.onClickedCallback      = delegate(syvelinIGui3dButtonProController sender)
                                        {
                                            if (_onBackCallback != null)
                                            {
                                                _onBackCallback(this);
                                            }
                                        };
        
        /*** icon ***/
        v.z += -0.001f;
        GameObject icon = new GameObject("icon");
        icon.transform.parent = _bar.item.transform;
        icon.transform.localPosition = v;
        _icon = new syvelinGui3dMesh();
        _icon.Init(icon);
        _icon.gameObject.name = "icon";
        _icon.Update();

        /* save transform z */
        _zHeight = v.z; 
	}
    
    public void onDestroy()
    {
        _base.onDestroy();
        _icon.Term();
        _back.Term();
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
        _bar.item.layer           = 
            _list.item.layer          =
            _icon.gameObject.layer    =
            _back.gameObject.layer    =
            oObj.layer;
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
        _bar.item.transparency   = 
            _list.item.transparency  = transparency;
    }

    /// <summary>
    /// Refresh the list
    /// </summary>
    private void update_presentation()
    {
        _bar.item.size = new Vector3(_base.item.size.x, msUtility.CalculateHeightRow(0f), _bar.item.size.z);

        _list.item.size = new Vector3(_base.item.size.x, _base.item.size.y - _bar.item.size.y , _base.item.size.z);
        _list.item.transform.localPosition = new Vector3(0f, -_bar.item.size.y, _list.item.transform.localPosition.z);

        _back.size = new Vector3(msUtility.CalculateHeightRow(0f) / 4f, _bar.text.textBounds.size.y + _bar.text.textBounds.size.y/3, 0f);
        _back.gameObject.transform.localPosition = new Vector3(0f, -(_bar.item.size.y - _back.size.y)/2f, _back.gameObject.transform.localPosition.z);

        _icon.size = new Vector3(_bar.item.size.y * 0.75f, _bar.item.size.y * 0.75f, 0f);
        _icon.gameObject.transform.localPosition = new Vector3(_bar.item.size.x - _icon.size.x, -(_bar.item.size.y - _icon.size.y) / 2f, _icon.gameObject.transform.localPosition.z);

        _bar.text.offset = new Vector3(_back.size.x * 1.2f, 0f, 0f);
        _bar.text.Update();

        _back.Update();
        _icon.Update();
    }

    /// <summary>
    /// Add items
    /// </summary>
    /// <param name="item"></param>
    public void AddItem(syvelinIGui3dBaseController item)
    {
       _list.AddItem(item, null);
    }

    /// <summary>
    /// Remove all items of List
    /// </summary>
    /// <param name="destroy"></param>
    public void RemoveAllItems(bool destroy = true)
    {
        _list.RemoveAllItems(destroy);
    }

	/// <summary>
	/// Event method, called when the graphics state of the button is changed.
	/// </summary>
	/// <param name="sender">Object that sent this event.</param>
	/// <param name="eState">The new state.</param>
	private void onGfxState(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)
	{
    }
}

public class syvelinGui3dEveListPro : MonoBehaviour
{
    /*********/
    /* field */
    /*********/
    private syvelinGui3dEveListProController _controller = new syvelinGui3dEveListProController();

    /****************/
    /* Button class */
    /****************/
    public syvelinIGui3dEveListProController syvelinController
    {
        get { return _controller; }
    }

    /******************/
    /* Event Function */
    /******************/
    private void Awake()
    {
        useGUILayout = false;

        _controller.onAwake(this);
    }
    
    private void OnDestroy()
    {
        _controller.onDestroy();
    }

}
