using syvelin.Unity.Gui;
using UnityEngine;

public class syvelinGui3dEveIPCameraProController : syvelinIGui3dBaseController, syvelinIGui3dEveIPCameraProController
{
    private syvelinGui3dImageProController _base = new syvelinGui3dImageProController();

    private syvelinIGui3dLoaderProController oLoader = null;

    private bool _loaderIsHide = false;

    private syvelinGui3dEveIPCameraProControllerEvent _onDestroyCamera = null;
    
    private float _zHeight = 0.0f;

    public bool loaderIsHide
    {
        get { return _loaderIsHide; }
        set { _loaderIsHide = value; }
    }

    public Texture2D cameraTexture
    {
        get
        {
            return _base.image;
        }

        set
        {
            _base.image = value;
        }
    }

    public syvelinGui3dEveIPCameraProControllerEvent onDestroyCamera
    {
        get { return _onDestroyCamera; }
        set { _onDestroyCamera = value; }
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
            return _base.zHeight + _zHeight;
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
		GameObject gameObject = behaviour.gameObject;
		
        _base.onAwake(behaviour);
		_base.item.transform.parent = gameObject.transform;

        _base.letterBox = true;
        _base.backgroundColor = new Color32(32, 32, 32, 255);

        _base.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        
		_base.imageColor = Color.black;
		        
        _base.Update();
        
        _base.text.fontSize = msUtility.CalculateHeightRow(0.0f) * 0.3f;
        _base.text.text = string.Empty;
        _base.text.Update();
        
        Vector3 v = Vector3.zero;
        v.z = _base.zHeight + 
              -0.001f;

        oLoader            = syvelin.Unity.Gui.System.CreateLoader();
        oLoader.item.transform.parent = _base.item.transform;
        oLoader.color      = Color.white;
        oLoader.speed      = 360.0f;
        oLoader.item.transform.localPosition = new Vector3(0.0f, 0.0f, -0.004f);
        oLoader.SetTimeout(10.0f);
        oLoader.onTimeoutCallback += delegate(syvelinIGui3dLoaderProController sender)
                                     {
                                        ErrorLoadCamera();
                                     };

        oLoader.Update();

        _zHeight = v.z;

    }
    
    public void onDestroy()
    {
        _base.onDestroy();

        // Call the close event
        if(_onDestroyCamera != null)
        {
            _onDestroyCamera.Invoke(this);
        }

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
        oLoader.item.layer = 
        _base.item.layer   = 
            previousLayer;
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
        oLoader.item.transparency = 
		_base.item.transparency  = transparency;
	}
    private void onGfxState(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)
    {
    }

    /// <summary>
    /// Refresh the button
    /// </summary>
    private void update_presentation()
	{
        oLoader.item.size                  = new Vector3(_base.item.size.x / 2.0f, _base.item.size.y / 2.0f, _base.item.size.z);
        oLoader.item.transform.localPosition = new Vector3((_base.item.size.x - oLoader.item.size.x) / 2.0f, -(_base.item.size.y - oLoader.item.size.y) / 2.0f, oLoader.item.transform.localPosition.z); 
    }

    public void setImage(Texture2D texture)
    {
        _base.image = texture;

        if(texture == null)
        {
            _base.imageColor = Color.black;
        }
        else
        {
            _base.imageColor = Color.white;
        }
    }

    public void ShowLoader()
    {
        _loaderIsHide       = false;
        oLoader.item.isActive = true;
    }

    public void HideLoader()
    {
        _loaderIsHide = true;
        oLoader.item.isActive = false;

        _base.text.color = Color.black;
        _base.text.Update();

        _base.imageColor = Color.white;
    }

    public void ErrorLoadCamera()
    {
        oLoader.item.isActive = false;

        _base.text.transform.localPosition = new Vector3(_base.text.transform.localPosition.x, _base.text.transform.localPosition.y , -0.003f);
        _base.text.text                    = "unavailable";
        _base.text.color = Color.white;
        _base.text.Update();

        _base.imageColor = Color.black;
    }

}
