using syvelin.Unity.Gui;
using UnityEngine;

public class syvelinGui3dEveRowInfoProController : syvelinIGui3dBaseController, syvelinIGui3dEveRowInfoProController
{
	/*********/
	/* field */
	/*********/
	// internal reference to behaviour
	private MonoBehaviour			_behaviour;

	// base is holder of the Behaviour class
	private syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();

    // Info of the row
    private syvelinGui3dMeshText _info = null;

    private bool _isReversed = false;

    // variable of ZHeight
    private float _zHeight = 0.0f;

    private bool _switchState = false;

    private syvelinGui3dEveRowSwitchProEvent _onValueChangeCallback = null;
    private syvelinGui3dEveRowProEvent		_onClickedCallback		= null;

	/// <summary>
	/// Returns the base row item
	/// </summary>
	public syvelinGui3dEveRowProController baseItemRow
	{
		get { return _baseItem; }
	}
	
	/// <summary>
	/// The 3d Item used for spatial representation
	/// </summary>
	public syvelinIGui3dItem item
	{
		get { return _baseItem.item; }
	}

    /// <summary>
    /// The text representation of the button.
    /// </summary>
    public syvelinIGui3dMeshText text
    {
        get { return _baseItem.text; }
    }

    /// <summary>
    /// Accessor method for zHeight
    /// </summary>
    public float zHeight
    {
        get { return _zHeight; }
    }

    #region Base Row
    /// <summary>
    /// FeedbackBar visible
    /// </summary>
    public bool isFeedbackBarVisible
    {
        get { return _baseItem.isFeedbackBarVisible; }
        set { _baseItem.isFeedbackBarVisible = value; }
    }

    /// <summary>
    /// Arrow Sub menu visible
    /// </summary>
    public bool isArrowSubMenuVisible
    {
        get { return _baseItem.isArrowSubMenuVisible; }
        set { _baseItem.isArrowSubMenuVisible = value; }
    }

    /// <summary>
    /// Switch OnValueChanged Event 
    /// </summary>
    public syvelinGui3dEveRowSwitchProEvent onValueChangeCallback
    {
        get { return _onValueChangeCallback; }
        set { _onValueChangeCallback = value; }
    }

    /// <summary>
    /// Row click
    /// </summary>
    public syvelinGui3dEveRowProEvent onClickedCallback
    {
        get { return _baseItem.onClickedCallback; }
        set { _baseItem.onClickedCallback = value; }
    }

    #endregion

    /// <summary>
    /// Update presentation.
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
		_behaviour = behaviour;
		
		GameObject gameObject  = _behaviour.gameObject;
		
		_baseItem.onAwake(behaviour);

        _baseItem.item.onScreenChangedCallback   += onScreenChanged;
        _baseItem.item.onLayerChangedCallback    += onLayerChanged;
        _baseItem.item.onSizeChangedCallback     += onSizeChanged;
        _baseItem.item.onTransparencyCallback    += onTransparencyChanged;

        /* Point of begin drawing */
        Vector3 offset = new Vector3(0f, 0f, -0.001f);

        _info = new syvelinGui3dMeshText();
        _info.Init();
        _info.gameObject.name = "info";
        _info.text	          = string.Empty;
        _info.color           = syvelinGui3dSystem.skin.textColor;
        _info.transform.parent        = gameObject.transform;
        _info.transform.localPosition = offset;
        _info.anchor                  = TextAnchor.MiddleRight;
        _info.Update();

        _zHeight = offset.z;
    }
    
    public void onDestroy()
    {
        _baseItem.onDestroy();
        _info.Term();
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
        _info.gameObject.layer = oObj.layer;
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
        _info.transparency = transparency;
    }

    /// <summary>
    /// Refresh the row
    /// </summary>
    private void update_presentation()
	{
        Vector3 size                     = _baseItem.item.size;

        _info.fontSize                   = msUtility.CalculateHeightRow(0f) * 0.3f;
        _info.offset                     = new Vector3(_baseItem.item.size.x - msUtility.CalculateHeightRow(0f) / 2.5f, -size.y / 2.0f, size.z);
        _info.Update();

    }
    
    /// <summary>
    /// Set Value 
    /// </summary>
    /// <param name="newValue"></param>
    public void SetValue(string newValue)
    {
        _info.text = newValue;
        _info.Update();
    }

    /// <summary>
    /// Get Value
    /// </summary>
    /// <returns></returns>
    public string GetValue()
    {
        return _info.text;
    }

}

/// Unity component
public class syvelinGui3dEveRowInfoPro : MonoBehaviour
{
    /*********/
    /* field */
    /*********/
    private syvelinGui3dEveRowInfoProController _controller = new syvelinGui3dEveRowInfoProController();

    /****************/
    /* EveInfoRow class */
    /****************/
    public syvelinIGui3dEveRowInfoProController syvelinController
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
