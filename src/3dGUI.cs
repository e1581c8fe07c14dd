/*
 * Wraps a set of 3D interface widgets as Unity components and controllers. Each MonoBehaviour owns
 * one controller object and forwards Unity lifecycle events to it. Some of them also start or stop
 * coroutines in response to controller callbacks. The controllers build child meshes, text, lines
 * and buttons under the host GameObject, and lay them out again when their shared item reports a
 * screen, layer or size change. The viewport component maps a world-space box to a camera rect
 * through the main camera. Every controller needs onAwake before use and onDestroy to release its
 * item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tab strip component: it owns a shared item, a tab-list controller and a horizontal list of tabs
/// created at wake, and routes list selection, screen and layer events into the controller.
/// </summary>
public class syvelinGui3dTabList : MonoBehaviour
{
    /// <summary>
    /// List that holds the tabs; it is created in Awake, set horizontal without outline, and
    /// parented under this object.
    /// </summary>
    private syvelinGui3dList _tabs							= null;
	/// <summary>
	/// Empty child named syvelinGui3dDriver, handed to the controller in Init; it copies the item's
	/// layer once, at creation.
	/// </summary>
	private GameObject		_driver					= null;

	private syvelinGui3dItem				_gui3d		= new syvelinGui3dItem();
	private syvelinGui3dTabListController	_controller	= new syvelinGui3dTabListController();    

    // interfaces
    public syvelinIGui3dItem syvelinIGui3dItem
    {
        get { return _gui3d; }
    }
    public syvelinIGui3dTabListController syvelinIGui3dTabListController
    {
        get { return _controller; }
    }

	// unity overide
	//-------------------------------------------------------------------
	void Awake()
	{
		useGUILayout = false;

		// The item must be initialised before the driver is built, because the driver reads
		// _gui3d.layer a few lines below.
		_gui3d.Init(gameObject, GetComponent<BoxCollider>(), _controller);
		_gui3d.onScreenChangedCallback	+= new syvelinOnScreenChangedCallback(syvelin_OnScreenChanged);
		_gui3d.onLayerChangedCallback	+= new syvelinOnLayerChangedCallback(syvelin_OnLayerChanged);

		_driver			= new GameObject("syvelinGui3dDriver");
		_driver.layer	= _gui3d.layer;
		_driver.transform.parent = transform;

		// create content
		_tabs = syvelinGui3dSystem.Create3dList(false); 
		
		_tabs.syvelinController.horizontal	= true;
		_tabs.syvelinController.outline		= false;
		
		_tabs.name						= "tabs";
		_tabs.transform.parent			= transform;

		// Hooked before the controller's Init, so selection changes raised from then on reach
		// onTabSelectionChange.
		_tabs.syvelinIGui3dListController.onSelectionChangeCallback += new syvelinGui3dListOnSelectionChangeCallback (syvelin_OnTabSelectionChange);
		_controller.Init(_gui3d, _driver, _tabs.syvelinIGui3dListController);
		// Tab strip is 1 wide and 0.1 high in local units; ForceUpdate then runs with this size
		// already set.
		_controller.tabsSize = new Vector3(1, 0.1f, 0);
		_controller.ForceUpdate();
	}

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	/// <summary>
	/// The item is released before the controller.
	/// </summary>
	public void OnDestroy()
	{
		_gui3d.Term();
		_controller.Term();
	}

	void OnEnable()
    {
    	// Each time the component is enabled, the controller gets the current screen size from
    	// syvelinSystem, so its layout matches the screen as it is now.
    	_controller.onScreenChanged(syvelin.Unity.syvelinSystem.width,syvelin.Unity.syvelinSystem.height);
    }
	
	void syvelin_OnTabSelectionChange(syvelinIGui3dListController sender, syvelinIGui3dBaseController selected, syvelinIGui3dBaseController lost)
    {
        _controller.onTabSelectionChange(selected, lost);
    }
    void syvelin_OnScreenChanged(float w, float h)
    {
        _controller.onScreenChanged(w, h);
    }
    /// <summary>
    /// Only the tab list follows the host layer here; the driver keeps the layer it got in Awake.
    /// </summary>
    void syvelin_OnLayerChanged(GameObject oObj, int previousLayer)
    {
        _tabs.syvelinIGui3dItem.layer = oObj.layer;
    }
}


/// <summary>
/// Editable text component: the controller does the text work, and this behaviour runs the cursor
/// pulse coroutine between the edit-begin callback and the edit-end or edit-cancel callback.
/// </summary>
public class syvelinGui3dText : MonoBehaviour
{
    private syvelinGui3dTextController  _controller = new syvelinGui3dTextController();

    // interfaces
    public syvelinIGui3dTextController syvelinController
    {
        get { return _controller; }
    }

    // unity overide
    //-------------------------------------------------------------------
    void Awake()
    {
        useGUILayout = false;

        _controller.onAwake(gameObject);
        _controller.onEditBeginCallback += new syvelinTextOnEditBeginCallback(syvelin_onBeginEdit);
        // Cancel and end share one handler, so the cursor stops pulsing however editing finishes.
        _controller.onEditCancelCallback += new syvelinTextOnEditCancelCallback(syvelin_onEndEdit);
        _controller.onEditEndCallback += new syvelinTextOnEditEndCallback(syvelin_onEndEdit);
    }

    public void OnDestroy()
    {
        _controller.onDestroy();
    }
    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void syvelin_onBeginEdit(syvelinIGui3dTextController oCtrl)
    {
        // Stopping by name first keeps a repeated begin from leaving two pulse loops running.
        StopCoroutine("co_update_cursor");
        StartCoroutine("co_update_cursor", 3f);
    }
    void syvelin_onEndEdit(syvelinIGui3dTextController oCtrl)
    {
        StopCoroutine("co_update_cursor");
    }
    /// <summary>
    /// Runs once per frame until it is stopped by name; speed is passed unchanged to
    /// UpdateCursorPulse on every frame.
    /// </summary>
    IEnumerator co_update_cursor(float speed)
    {
        while (true)
        {
            _controller.UpdateCursorPulse(speed);
            yield return null;
        }
    }
}


/// <summary>
/// Press-and-hold tuner component: pressing add or sub starts a repeat loop that changes the
/// controller's value, and releasing either button stops it.
/// </summary>
public class syvelinGui3dTuner : MonoBehaviour
{
    private syvelinGui3dTunerController _controller = new syvelinGui3dTunerController();

    // interfaces
    public syvelinIGui3dTunerController syvelinController
    {
        get { return _controller; }
    }

    // unity overide
    //-------------------------------------------------------------------
    void Awake()
    {
        useGUILayout = false;

        _controller.onAwake(gameObject);
        // The direction is carried as the coroutine argument: true for add, false for sub.
        _controller.add.item.selectionCallbacks.onDownCallback += new syvelinSelectionCallbacks.syvelinOnDownCallback(syvelin_add_down);
        _controller.add.item.selectionCallbacks.onUpCallback += new syvelinSelectionCallbacks.syvelinOnUpCallback(syvelin_add_up);
        _controller.sub.item.selectionCallbacks.onDownCallback += new syvelinSelectionCallbacks.syvelinOnDownCallback(syvelin_sub_down);
        _controller.sub.item.selectionCallbacks.onUpCallback += new syvelinSelectionCallbacks.syvelinOnUpCallback(syvelin_sub_up);
    }

    public void OnDestroy()
    {
        _controller.onDestroy();
    }
    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void syvelin_add_down(syvelinSelectionManager.SelectionData oData)
    {
        StartCoroutine("co_change", true);
    }
    void syvelin_add_up(syvelinSelectionManager.SelectionData oData)
    {
        // StopCoroutine by name halts every co_change running on this behaviour, whichever button
        // started it.
        StopCoroutine("co_change");
    }
    void syvelin_sub_down(syvelinSelectionManager.SelectionData oData)
    {
        StartCoroutine("co_change", false);
    }
    void syvelin_sub_up(syvelinSelectionManager.SelectionData oData)
    {
        StopCoroutine("co_change");
    }
    /// <summary>
    /// A press shorter than one second changes nothing here, because the loop starts only after the
    /// first wait. A held button then steps every 0.05 s, about 20 steps a second. Example: with
    /// step 0.5 and a 2 s hold, about 20 steps run, for close to +10.
    /// </summary>
    IEnumerator co_change(bool bIncrease)
    {
        yield return new WaitForSeconds(1f);

        while (true)
        {
            if (bIncrease)
            {
                // No bound is checked in this loop; each step goes through the controller's value
                // property.
                _controller.value += _controller.step;
            }
            else
            {
                _controller.value -= _controller.step;
            }
            yield return new WaitForSeconds(0.05f);
        }
    }
}

/// <summary>
/// Week tuner component: the controller does all the work, receiving the host object at wake and
/// being shut down on destroy.
/// </summary>
public class syvelinGui3dTunerWeek : MonoBehaviour
{
    private syvelinGui3dTunerWeekController _controller = new syvelinGui3dTunerWeekController();

    // interfaces
    public syvelinIGui3dTunerWeekController syvelinController
    {
        get { return _controller; }
    }

    // unity overide
    //-------------------------------------------------------------------
    void Awake()
    {
        useGUILayout = false;

        _controller.onAwake(gameObject);
    }

    public void OnDestroy()
    {
        _controller.onDestroy();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
}

/// <summary>
/// Video panel: its resource is created and playback started each time the component is enabled,
/// and both are undone on disable, so a disable/enable cycle rebuilds them.
/// </summary>
public class syvelinGui3dVideoStream : MonoBehaviour
{
    private syvelinGui3dVideoStreamController _controller = new syvelinGui3dVideoStreamController();

    // interfaces
    public syvelinIGui3dVideoStreamController syvelinController
    {
        get { return _controller; }
    }

    // unity overide
    //-------------------------------------------------------------------
    void Awake()
    {
        useGUILayout = false;

        _controller.onAwake(gameObject);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        _controller.onUpdate();
    }

    void OnDestroy()
    {
        _controller.onDestroy();
    }

    void OnEnable()
    {
        // Awake has already run by this point, so the controller is set up before its resource is
        // created.
        _controller.CreateResource();
        _controller.Start();
    }

    void OnDisable()
    {
        // On disable, the resource is destroyed first and Stop is called after it.
        _controller.DestroyResource();
        _controller.Stop();
    }
}


/// <summary>
/// Webcam image component: unlike the others, it hands the controller the behaviour itself rather
/// than its GameObject, and it forwards the per-frame update.
/// </summary>
public class syvelinGui3dWebCameraImage : MonoBehaviour
{
    private syvelinGui3dWebCameraImageController    _controller = new syvelinGui3dWebCameraImageController();

    // interfaces
    public syvelinIGui3dWebCameraImageController syvelinController
    {
        get { return _controller; }
    }

    // unity overide
    //-------------------------------------------------------------------
    void Awake()
    {
        useGUILayout = false;

        _controller.onAwake(this);
    }

    public void OnDestroy()
    {
        _controller.onDestroy();
    }
    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        _controller.onUpdate();
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }
}
/// <summary>
/// Viewport camera component: it fits its Camera's rect to the part of the screen that a
/// world-space box covers in the main camera. It then centres the camera on that area and sets its
/// orthographic size from the rect height.
/// </summary>
public class syvelinGuiViewport : MonoBehaviour
{
    /// <summary>
    /// Camera on the same object, fetched in Awake; every member below uses it, so none of them may
    /// run before Awake.
    /// </summary>
    private    Camera   _camera    = null;
    /// <summary>
    /// Last computed viewport rect; it starts as the full screen, 0,0,1,1.
    /// </summary>
    private    Rect     _rect      = new Rect();

    // interfaces
    public bool     syvelinIsEnable
    {
        // The enabled state is the GameObject's own active flag.
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }
    public float    syvelinDepth
    {
        get { return _camera.depth; }
        set { _camera.depth = value; }
    }

    public Camera syvelinCamera
    {
        get { return _camera; }
    }
    /// <summary>
    /// Negative ids are ignored. Otherwise the object moves to that layer and the camera renders
    /// that layer alone; for example, layer 8 gives cullingMask 256.
    /// </summary>
    public void syvelinSetLayer(int layerID)
    {
        if (layerID > -1)
        {
            gameObject.layer = layerID;
            _camera.cullingMask = 1<<layerID;
        }
    }
    public void syvelinSetRect(Rect  oRect)
    {
        _camera.rect = oRect;
    }
    /// <summary>
    /// Converts min and max to main-camera viewport coordinates and records in a bit mask which
    /// edges land inside 0..1. If both edges of an axis are on screen, the rect spans between them.
    /// If one is, it spans from that edge to the screen border. If none is, it covers the whole
    /// axis.
    /// </summary>
    public void syvelinUpdateViewport(Vector3 min, Vector3 max, float worldZ = 0)
    {
        Vector3 worldnPosition = Vector3.zero;

        Vector3 vp_min = syvelin.Unity.Gui.System.mainCamera.camera.GetComponent<Camera>().WorldToViewportPoint(min);
        Vector3 vp_max = syvelin.Unity.Gui.System.mainCamera.camera.GetComponent<Camera>().WorldToViewportPoint(max);

        // Bits 13 and 14 together mean no edge is on screen. Each edge found on screen sets its
        // own bit (0 for max y, 1 for min y, 2 for max x, 3 for min x) and clears bits 13 and 14.
        int oMask = (1 << 14) + (1 << 13);

        if (vp_max.y >= 0f && vp_max.y <= 1) 
        {
            oMask |= (1 << 0);
            oMask &= ~((1 << 14) + (1 << 13));
        }
        if (vp_min.y >= 0f && vp_min.y <= 1) 
        {
            oMask |= (1 << 1);
            oMask &= ~((1 << 14) + (1 << 13));
        }

        if (vp_max.x >= 0f && vp_max.x <= 1) 
        {
            oMask |= (1 << 2);
            oMask &= ~((1 << 14) + (1 << 13));
        }
        if (vp_min.x >= 0f && vp_min.x <= 1) 
        {
            oMask |= (1 << 3);
            oMask &= ~((1 << 14) + (1 << 13));
        }

		// height & position
		//---------------------
        if ((oMask & (1 + 2)) == (1 + 2))
        {
            _rect.height = vp_max.y - vp_min.y;
            _rect.y = vp_min.y;
        }
        else if ((oMask & (1)) == (1))
        {
            _rect.y = 0;
            _rect.height = vp_max.y;
        }
        else if ((oMask & (2)) == (2))
        {
            _rect.y = vp_min.y;
            _rect.height = 1 - vp_min.y;
        }
        else
        {
            _rect.y = 0;
            _rect.height = 1;
        }

		// width & position
		//---------------------
        if ((oMask & (4 + 8)) == (4 + 8))
        {
            _rect.width = vp_max.x - vp_min.x;
            _rect.x = vp_min.x;
        }
        else if ((oMask & (4)) == (4))
        {
            _rect.x = 0;
            _rect.width = vp_max.x;
        }
        else if ((oMask & (8)) == (8))
        {
            _rect.x = vp_min.x;
            _rect.width = 1 - vp_min.x;
        }
        else
        {
            _rect.x = 0;
            _rect.width = 1;
        }
        // These bits remain set only when no edge coordinate lies in 0..1, which includes a box
        // larger than the screen on every side. In that case the rect collapses to zero, the
        // camera goes to the world origin and computerSize returns 0.
        if ((oMask & (8192 + 16384)) == (8192 + 16384))
        {
            _rect.height = _rect.y = _rect.x = _rect.width = 0;
        }
        else
        {
            // center, viewport -> world
            worldnPosition = syvelin.Unity.Gui.System.mainCamera.camera.GetComponent<Camera>().ViewportToWorldPoint(new Vector3(_rect.x + _rect.width * 0.5f, _rect.y + _rect.height * 0.5f, 0));
            // worldZ replaces the depth that comes back from the viewport conversion.
            worldnPosition.z = worldZ;
        }
        _camera.rect = _rect;
        _camera.transform.position = worldnPosition;
        // Called after the rect is stored, because computerSize reads _rect.
        _camera.orthographicSize = computerSize();
    }

    // private
    void Awake()
    {
        _camera = GetComponent<Camera>();

        _rect.x = 0;
        _rect.y = 0;
        _rect.width = 1;
        _rect.height = 1;
    }
    /// <summary>
    /// Normally the size is the rect height, so a rect 0.5 high gives 0.5. If the rect spills below
    /// 0 or above 1, the size shrinks toward 0 by the spilled fraction; for example, y -0.25 with
    /// height 0.5 gives 0.25.
    /// </summary>
    float computerSize()
    {
        float size = 1;
        if (_rect.y < 0)
        {
            size = Mathf.Lerp(_rect.height, 0, (-_rect.y / _rect.height));
        }
        else if (_rect.y + _rect.height > 1.0f)
        {
            size = Mathf.Lerp(_rect.height, 0, ((_rect.y - (1 - _rect.height)) / _rect.height));
        }
        else
        {
            size = _rect.height;
        }
        return size;
    }
    // https://forum.unity3d.com/threads/off-center-projection.125725/ 
    static void SetVanishingPoint(Camera oCam, Vector2 perspectiveOffset)
    {
        // Recovers the near-plane window size from the current projection, using m[0,0] =
        // 2·near/width, and shifts the window by perspectiveOffset without resizing it. Example:
        // near 0.3 and m[0,0] 1.5 give a width of 0.4, and an x offset of 0.1 makes left -0.3 and
        // right 0.1.
        Matrix4x4 m = oCam.projectionMatrix;

        var h = 2 * oCam.nearClipPlane / m[0, 0];
        var v = 2 * oCam.nearClipPlane / m[1, 1];

        var l = (-h / 2) - perspectiveOffset.x;
        var r = l + h;

        var b = (-v / 2) - perspectiveOffset.y;
        var t = b + v;

        oCam.projectionMatrix = PerspectiveOffCenter(l, r, b, t, oCam.nearClipPlane, oCam.farClipPlane);
    }
    static Matrix4x4 PerspectiveOffCenter(float left, float right, float bottom, float top, float near, float far)
    {
        // Off-centre perspective frustum in the OpenGL layout: x and y scale, a and b shift the
        // centre, c and d map depth, and e copies -z into w. Each bound pair and near/far must
        // differ, because each difference is a divisor.
        var x = (2.0F * near) / (right - left);
        var y = (2.0F * near) / (top - bottom);
        var a = (right + left) / (right - left);
        var b = (top + bottom) / (top - bottom);
        var c = -(far + near) / (far - near);
        var d = -(2.0F * far * near) / (far - near);
        var e = -1.0F;
        Matrix4x4 m = new Matrix4x4();
        m[0, 0] = x;
        m[0, 1] = 0;
        m[0, 2] = a;
        m[0, 3] = 0;
        m[1, 0] = 0;
        m[1, 1] = y;
        m[1, 2] = b;
        m[1, 3] = 0;
        m[2, 0] = 0;
        m[2, 1] = 0;
        m[2, 2] = c;
        m[2, 3] = d;
        m[3, 0] = 0;
        m[3, 1] = 0;
        m[3, 2] = e;
        m[3, 3] = 0;
        return m;
    }
}
/// <summary>
/// Anchor controller: it hosts an item and text, and during a drag it draws a two-point line from
/// the item's centre to the pointer hit point. node and anchorSource are simply stored links.
/// </summary>
public class syvelinGui3dAnchorPointController : syvelinIGui3dBaseController, syvelinIGui3dAnchorPointController
{
    private syvelinGui3dItem _baseItem = null;
    private syvelinGui3dMeshText _textItem = null;
    /// <summary>
    /// Child line object, kept inactive except while a drag is in progress.
    /// </summary>
    private GameObject _line = null;
    private LineRenderer _lineRender = null;
	
	private syvelinIGui3dNodeController _node;
	private syvelinIGui3dAnchorPointController _anchorSource = null;
    List<syvelinIGui3dAnchorPointController> _anchorPoints = new List<syvelinIGui3dAnchorPointController>();
	
	
    // interfaces
    public syvelinIGui3dItem item
    {
        get { return _baseItem; }
    }
    public syvelinIGui3dMeshText text
    {
        get { return _textItem; }
    }
    public float zHeight
    {
        get
        {
            return 0;
        }
    }
    public void Update()
    {
    }
	
	public syvelinIGui3dNodeController node
    {
        get { return _node; }
		set { _node = value; }
    }
	
	public syvelinIGui3dAnchorPointController	anchorSource
	{
		get { return _anchorSource;}
		set { _anchorSource = value;}
	}
	
    // 
    public void onAwake(GameObject oObj)
    {
        _baseItem = new syvelinGui3dItem();
        _baseItem.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
        _baseItem.onScreenChangedCallback += new syvelinOnScreenChangedCallback(onScreenChanged);
        _baseItem.onLayerChangedCallback += new syvelinOnLayerChangedCallback(onLayerChanged);
        _baseItem.onSizeChangedCallback += new syvelinOnSizeChangedCallback(onSizeChanged);
        // Drag handling comes from the item's selection callbacks, so it works only after onAwake
        // has run.
        _baseItem.selectionCallbacks.onDragStartCallback	+= new syvelinSelectionCallbacks.syvelinOnDragStartCallback(onDragStart);
        _baseItem.selectionCallbacks.onDragCallback			+= new syvelinSelectionCallbacks.syvelinOnDragCallback(onDrag);
        _baseItem.selectionCallbacks.onDragEndCallback		+= new syvelinSelectionCallbacks.syvelinOnDragEndCallback(onDragEnd);

        _textItem = new syvelinGui3dMeshText();
        _textItem.Init();
        _textItem.color = syvelinGui3dSystem.fontColor;
        _textItem.gameObject.transform.parent = oObj.transform;
        _textItem.gameObject.transform.localPosition = new Vector3(0, 0, -0.01f);
		
        create_line();
    }
    public void onDestroy()
    {
        _baseItem.Term();
    }
    void onScreenChanged(float w, float h)
    {
        
    }
    void onLayerChanged(GameObject oObj, int previousLayer)
    {
        _textItem.gameObject.layer = _line.layer = oObj.layer;
    }
    void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        update_presentaion();
    }
    void onDragStart(syvelinSelectionManager.SelectionData oData)
    {
		// The start point is fixed when the drag begins; moving the item during the drag does not
		// move it.
		_lineRender.SetPosition(0, _baseItem.bounds.center);
        _line.SetActive(true);
    }
    void onDrag(syvelinSelectionManager.SelectionData oData)
    {
        Vector3 pos = oData.selectionManager.syvelinHitInfo.point;
		pos.z = _baseItem.bounds.center.z;

		// The pointer end keeps the anchor's depth; the renderer takes world-space positions.
		_lineRender.SetPosition(1, pos);
    }
    void onDragEnd(syvelinSelectionManager.SelectionData oData)
    {
		
		_line.SetActive(false);
    }
    void update_presentaion()
    {
        _textItem.containerSize = _baseItem.size;
        _textItem.Update();

        // Line width is 30% of the item height; for example, a height of 0.2 gives a width of
        // 0.06.
        float w = _baseItem.size.y * 0.3f; 

		_lineRender.SetWidth(w, w);
    }
	void create_line()
	{
        // line
        _line = new GameObject();
        _line.name = "line";
        _line.transform.parent = _baseItem.transform;
		// Because the line uses world space, this local offset does not change where the line is
		// drawn.
		_line.transform.localPosition = new Vector3(0,0,0.1f);
		
		_lineRender = _line.AddComponent<LineRenderer>();
        _lineRender.material = syvelinGui3dSystem.materialRgbaUV;
        _lineRender.material.SetTexture("_Texture0", null);
        _lineRender.castShadows = _lineRender.receiveShadows = false; 
		_lineRender.useWorldSpace = true;
		
		// Point 0 is the anchor and point 1 the pointer; both stay at zero until a drag starts.
		_lineRender.SetVertexCount(2);
		_lineRender.SetPosition(0, Vector3.zero);
		_lineRender.SetPosition(1, Vector3.zero);

		_line.SetActive(false);
	}
}


/// <summary>
/// Background controller: an item plus text placed 0.01 along -z. No screen, size or layer handler
/// is attached, so nothing here updates the text after onAwake.
/// </summary>
public class syvelinGui3dBackgroundController : syvelinIGui3dBaseController, syvelinIGui3dBackgroundController
{
    private syvelinGui3dItem _baseItem;
    private syvelinGui3dMeshText _textItem;
    // interfaces
    public syvelinIGui3dItem item
    {
        get { return _baseItem; }
    }
    public syvelinIGui3dMeshText text
    {
        get { return _textItem; }
    }
	public float zHeight
    {
        get
        {
            return 0;
        }
    }

    public void Update()
    {
    }

    // 
    public void onAwake(GameObject oObj)
    {
        _baseItem = new syvelinGui3dItem();
        _baseItem.Init(oObj, oObj.GetComponent<BoxCollider>(), this);

        _textItem = new syvelinGui3dMeshText();
        _textItem.Init();
        _textItem.color = syvelinGui3dSystem.fontColor;
        _textItem.gameObject.transform.parent = oObj.transform;
        _textItem.gameObject.transform.localPosition = new Vector3(0, 0, -0.01f);
    }
    public void onDestroy()
    {
        _baseItem.Term();
    }
}

/// <summary>
/// Bar controller: a dark translucent item with centred text and three square buttons laid out
/// left, centre and right. The layout is redone on screen or size change and whenever Update is
/// called.
/// </summary>
public class syvelinGui3dBarController : syvelinIGui3dBaseController, syvelinIGui3dBarController
{
    private MonoBehaviour _behaviour; 
    private syvelinGui3dItem _baseItem;
    private syvelinGui3dMeshText _textItem;
    private syvelinIGui3dButtonController _leftButton;
    private syvelinIGui3dButtonController _centerButton;
    private syvelinIGui3dButtonController _rightButton;

// interfaces
    public syvelinIGui3dItem item
    {
        get { return _baseItem; }
    }
    public syvelinIGui3dMeshText text
    {
        get { return _textItem; }
    }
	public float zHeight
    {
        get
        {
            return 0;
        }
    }

    public void Update()
    {
        update_presentation();
    }

    public syvelinIGui3dButtonController left
    {
        get { return _leftButton; }
    }
    public syvelinIGui3dButtonController center
    {
        get { return _centerButton; }
    }
    public syvelinIGui3dButtonController right
    {
        get { return _rightButton; }
    }
 
    // 
    public void onAwake(MonoBehaviour behaviour)
    {
        _behaviour = behaviour;
        GameObject oObj = _behaviour.gameObject;
        // Shared offset: the text sits at z -0.01, and after the decrement below every button sits
        // at -0.02.
        Vector3 pos = new Vector3(0f, 0f, -0.01f);

        _baseItem = new syvelinGui3dItem();
        _baseItem.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
        _baseItem.onScreenChangedCallback += new syvelinOnScreenChangedCallback(onScreenChanged);
        _baseItem.onLayerChangedCallback += new syvelinOnLayerChangedCallback(onLayerChanged);
        _baseItem.onSizeChangedCallback += new syvelinOnSizeChangedCallback(onSizeChanged);
        // Black at 90% opacity.
        _baseItem.mesh.color = new Color(0f, 0f, 0f, 0.9f);
        _baseItem.mesh.Update();

        _textItem = new syvelinGui3dMeshText();
        _textItem.Init();
        _textItem.editable = false;
        _textItem.color = syvelinGui3dSystem.fontColor;
		_textItem.anchor = TextAnchor.MiddleCenter;
        _textItem.gameObject.transform.parent = oObj.transform;
        _textItem.gameObject.transform.localPosition = pos;
		pos.z-=0.01f;
		
		_leftButton = syvelinGui3dSystem.Create3dButton().syvelinController;
		// The mesh scale factors of 0.5, 1.5 and 0.5 are separate from the button sizes, which
		// update_presentation sets.
		_leftButton.item.mesh.scale *= 0.5f;
		_leftButton.item.transform.parent = oObj.transform;
        _leftButton.item.transform.localPosition = pos;

		_centerButton = syvelinGui3dSystem.Create3dButton().syvelinController;
		_centerButton.item.mesh.scale *= 1.5f;
		_centerButton.item.transform.parent = oObj.transform;
        _centerButton.item.transform.localPosition = pos;

		_rightButton = syvelinGui3dSystem.Create3dButton().syvelinController;
		_rightButton.item.mesh.scale *= 0.5f;
		_rightButton.item.transform.parent = oObj.transform;
        _rightButton.item.transform.localPosition = pos;
    }
    public void onDestroy()
    {
        _baseItem.Term();
    }
    void onScreenChanged(float w, float h)
    {
        update_presentation();
    }
    void onLayerChanged(GameObject oObj, int previousLayer)
    {
		// The whole bar, buttons and text included, moves to the host's layer.
		_rightButton.item.layer	= _centerButton.item.layer = _leftButton.item.layer =  _textItem.gameObject.layer = oObj.layer;
    }
    void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        update_presentation();
    }
    /// <summary>
    /// Each button is a square with side w, the bar height. Example: a bar 2 by 0.2 gives w 0.2 and
    /// x positions 0, 0.9 and 1.8, so the right button ends at the bar's right edge.
    /// </summary>
    void update_presentation()
    {
        _textItem.containerSize = _baseItem.size;
        _textItem.Update();

		Vector3 pos;
		float w = _baseItem.size.y;
		
		// left
		pos = _leftButton.item.transform.localPosition;
		_leftButton.item.size = new Vector3(w, w, 0);
		pos.x = 0;
		pos.y = 0;
		_leftButton.item.transform.localPosition = pos;
		
		// center
		_centerButton.item.size = new Vector3(w, w, 0);
		pos.x = _baseItem.size.x*0.5f - w*0.5f;
		_centerButton.item.transform.localPosition = pos;
				
		// right
		_rightButton.item.size = new Vector3(w, w, 0);
		pos.x = _baseItem.size.x - w;
		_rightButton.item.transform.localPosition = pos;
		
    }
}

/// <summary>
/// Bar-graph controller: it holds min, max and value, passes the value's normalized position to a
/// bar-graph mesh, and lays out text. In Circle mode the text shows the value and its font scales
/// with the item width.
/// </summary>
public class syvelinGui3dBarGraphController : syvelinIGui3dBaseController, syvelinIGui3dBarGraphController
{
    private syvelinGui3dItem _baseItem;
    private syvelinGui3dMeshText _textItem;
    private syvelinGui3dMeshBarGraph _barGraphItem;
    /// <summary>
    /// The range defaults to 0..1, with the value at 0.
    /// </summary>
    private float _min = 0;
    private float _value = 0;
    private float _max = 1;

    // interfaces
    public syvelinIGui3dItem item
    {
        get { return _baseItem; }
    }
    public syvelinIGui3dMeshText text
    {
        get { return _textItem; }
    }

	public float zHeight
    {
        get
        {
            return 0;
        }
    }

    public syvelinIGui3dMeshBarGraph meshBarGraph
    {
        get { return _barGraphItem; }
    }
    /// <summary>
    /// Setting min or max does not redraw; the new range takes effect at the next value change,
    /// Update call or size change.
    /// </summary>
    public float min
    {
        get { return _min; }
        set { _min = value; }
    }
    public float max
    {
        get { return _max; }
        set { _max = value; }
    }
    public float value
    {
        get { return _value; }
        set
        {
            // Equal values are ignored, so setting the current value redraws nothing.
            if (value != _value)
            {
                _value = value;
                update_value();

                // Only Circle mode writes the value into the text; in other modes the text stays
                // as set elsewhere.
                if (_barGraphItem.eMode == EBarGraphVisual.Circle)
                {
                    _textItem.text = _value.ToString();
                    _textItem.Update();
                }
            }
        }
    }

    public void Update()
    {
        update_presentation();
    }

    // 
    public void onAwake(GameObject oObj)
    {
        _baseItem = new syvelinGui3dItem();
        _baseItem.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
        // The base item draws no mesh of its own; the bar graph, placed at z -0.02, supplies the
        // visuals.
        _baseItem.mesh.isEmpty = true;
        _baseItem.onScreenChangedCallback += new syvelinOnScreenChangedCallback(onScreenChanged);
        _baseItem.onLayerChangedCallback += new syvelinOnLayerChangedCallback(onLayerChanged);
        _baseItem.onSizeChangedCallback += new syvelinOnSizeChangedCallback(onSizeChanged);


        _textItem = new syvelinGui3dMeshText();
        _textItem.Init();
        _textItem.color = syvelinGui3dSystem.fontColor;
        _textItem.gameObject.transform.parent = oObj.transform;
        _textItem.gameObject.transform.localPosition = new Vector3(0, 0, -0.01f);

        _barGraphItem = new syvelinGui3dMeshBarGraph();
        _barGraphItem.Init();
        _barGraphItem.color = syvelinGui3dSystem.backgroundColor;
        _barGraphItem.gameObject.transform.parent = oObj.transform;
        _barGraphItem.gameObject.transform.localPosition = new Vector3(0, 0, -0.02f);

        // The first layout also positions the bar from the default value.
        update_presentation();
    }
    public void onDestroy()
    {
        _barGraphItem.Term();
        _baseItem.Term();
    }
    void onScreenChanged(float w, float h)
    {
        // A screen change refits only the text; the bar graph waits for the next size change or
        // Update call.
        _textItem.containerSize = _baseItem.size;
        _textItem.Update();
    }
    void onLayerChanged(GameObject oObj, int previousLayer)
    {
        _textItem.gameObject.layer = _barGraphItem.gameObject.layer = oObj.layer;
    }
    void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        update_presentation();
    }
    void update_value()
    {
        // The bar is set at the value's place between min and max.
        _barGraphItem.SetPosition(syvelinMathUtility.NormalizedValueInRange(_value, _min, _max));
    }
    void update_presentation()
    {
        _textItem.containerSize = _baseItem.size;

        switch (_barGraphItem.eMode)
        {
            case EBarGraphVisual.Circle: {
                _textItem.anchor = TextAnchor.LowerCenter;
                // Font size scales with width: a width of 0.5 keeps the base size, and a width of
                // 1 doubles it.
                _textItem.fontSize = syvelinGui3dSystem.fontSize * (_baseItem.size.x * 2);
                break;
            }
            default: 
            {
                _textItem.anchor = TextAnchor.MiddleLeft;
                break;
            }
        }
        _textItem.Update();

        // The bar's size follows the item, and update_value runs last so the position is applied
        // again after the resize.
        _barGraphItem.size = _baseItem.size; 
        _barGraphItem.Update();

        update_value();
    }
}
