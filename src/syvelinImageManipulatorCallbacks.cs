/*
 * Turns per-frame pointer input into move and scale gestures for one object and reports the
 * resulting transforms through callbacks. It does not apply them to the object itself. Parse is
 * called each frame with the current selection and counts the active pointers: touches, or on
 * non-touch systems the HID count plus one for a held right mouse button. It compares that count
 * with the previous frame's count to detect the start of a gesture. Two syvelinPixelTolerance
 * trackers hold off any action until the pointer has travelled past a pixel dead zone; the first
 * frame past it runs a begin handler that snapshots the transform and grab points, and later
 * frames run update handlers that derive new values from those snapshots. Init must run before
 * Parse, since every handler reads m_transform.
 */
using UnityEngine;

/// <summary>
/// Manipulator for images
///   events for click, drag, zoom
/// </summary>
public class syvelinImageManipulatorCallbacks
{

    /*************************************************************************/
    /* DDeclarations
    /*************************************************************************/
    /// <summary>
    /// A manipulator callback for moving
    /// </summary>
    public delegate void  syvelinImageManipulatorOnMoveCallback(syvelinImageManipulatorCallbacks sender, Vector3 position);

    /// <summary>
    /// A manipulator callback for transformation(resize & rotation)
    /// </summary>
    public delegate void  syvelinImageManipulatorOnTransformCallback(syvelinImageManipulatorCallbacks sender, Vector3 localScale, Quaternion rot, Vector3 position);

    /// <summary>
    /// A manipulator callback for stopping
    /// </summary>
    public delegate void  syvelinImageManipulatorOnStopCallback(syvelinImageManipulatorCallbacks sender, Vector3 localScale, Quaternion rot, Vector3 position);

    /*************************************************************************/
    /* Callback functions
    /*************************************************************************/
    private syvelinImageManipulatorOnMoveCallback _onMoveCallback;
    /// <summary>
    /// Receives the world position that keeps the grabbed point under a single pointer; the
    /// subscriber decides whether to move the object.
    /// </summary>
    public syvelinImageManipulatorOnMoveCallback onMoveCallback
    {
        set{ _onMoveCallback = value;}
        get{ return _onMoveCallback;}
    }
    
    private syvelinImageManipulatorOnTransformCallback _onTransformCallback;
    /// <summary>
    /// Receives scale, rotation and position from both the two-finger pinch and the mouse scale
    /// gesture; the rotation passed is the one captured at gesture start.
    /// </summary>
    public syvelinImageManipulatorOnTransformCallback onTransformCallback
    {
        set{ _onTransformCallback = value;}
        get{ return _onTransformCallback;}
    }
    
    private syvelinImageManipulatorOnStopCallback _onStopCallback;
    public syvelinImageManipulatorOnStopCallback onStopCallback
    {
        set{ _onStopCallback = value;}
        get{ return _onStopCallback;}
    }
    
    /*************************************************************************/
    /* Internal variables
    /*************************************************************************/
    private Transform m_transform;
    /// <summary>
    /// Camera of the current selection, refreshed on every Parse call before any handler converts
    /// screen points to world space.
    /// </summary>
    private Camera m_oCamera;
    
    /// <summary>
    /// Pointer count from the previous Parse; a different count this frame marks the start of a new
    /// gesture and re-arms the tolerances.
    /// </summary>
    private int m_lastTouchCount = 0;
    
    /// <summary>
    /// Tracks the single pointer, or the midpoint between two touches.
    /// </summary>
    private syvelinPixelTolerance m_pixelTolerance0 = new syvelinPixelTolerance();
    /// <summary>
    /// pixel-tolerance for finger 0
    /// </summary>
    public syvelinPixelTolerance pixelTolerance
    {
        get
        {
            return m_pixelTolerance0;
        }
    }
    /// <summary>
    /// Tracks the vector between two touches, so a pinch with a steady midpoint still leaves the
    /// dead zone; in single-pointer modes it is re-initialized but not updated.
    /// </summary>
    private syvelinPixelTolerance m_pixelTolerance1 = new syvelinPixelTolerance();
    
    /// <summary>
    /// whether it is working
    /// </summary>
    public bool isWorking
    {
        get
        {
            // Nonzero once either tracker has moved past its range since its last Init, and it
            // stays true until a change in pointer count re-initializes them.
            return  m_pixelTolerance0.toleranceExit != 0 || 
                    m_pixelTolerance1.toleranceExit != 0;
        }
    }
    
    private bool m_bUpdated = false;

    private Vector3 _maxSize = new Vector3(2.0f, 2.0f, 2.0f);
    /// <summary>
    /// maximum scale size
    /// </summary>
    public Vector3 maxSize
    {
        get
        {
            return _maxSize;
        }
        set
        {
            _maxSize = value;
        }
    }

    private Vector3 _minSize = new Vector3(1.0f, 1.0f, 1.0f);
    /// <summary>
    /// minimum scale size
    /// </summary>
    public Vector3 minSize
    {
        get
        {
            return _minSize;
        }
        set
        {
            _minSize = value;
        }
    }
    
    /// <summary>
    /// Set whenever a gesture starts or restarts, so the first frame beyond the tolerance runs a
    /// begin handler instead of an update.
    /// </summary>
    private bool m_bFirstUpdate = true;

    /// <summary>
    /// Object position, scale and rotation snapshotted by the begin handlers; the transform updates
    /// compute from these, so changes do not compound frame to frame.
    /// </summary>
    private Vector3 m_position = Vector3.zero;
    private Vector3 m_scale = Vector3.zero;
    private Quaternion m_rot = Quaternion.identity;
    
    /// <summary>
    /// Anchor whose meaning depends on the gesture: the grab offset for a move, the first touch's
    /// world point for a pinch, or the mouse world point for a mouse scale.
    /// </summary>
    private Vector3 m_v0 = Vector3.zero;
    private Vector3 m_v1 = Vector3.zero;
    /// <summary>
    /// Starting touch-to-touch vector for a pinch, or the starting offset from mouse point to
    /// object for a mouse scale.
    /// </summary>
    private Vector3 m_vDelta = Vector3.zero;
    /// <summary>
    /// World midpoint of the two touches at pinch start.
    /// </summary>
    private Vector3 m_vAverage = Vector3.zero;
    
    private Vector3 m_lastScale = Vector3.zero;
    private Quaternion m_lastRotation = Quaternion.identity;
    private Vector3 m_lastPosition = Vector3.zero;
        
    /// <summary>
    /// inialization
    /// </summary>
    /// <param name='oObj'>
    /// GameObject or instance of Unity
    /// </param>
    public void Init(GameObject oObj)
    {
        // Only the transform is kept; it is read for snapshots and never written here.
        m_transform = oObj.transform;
    }
    
    /// <summary>
    /// reset manipulator
    /// </summary>
    public void Reset()
    {
        // Forcing the count to 0 makes the next Parse treat any pointer as a new gesture.
        m_lastTouchCount = 0;
    }

    /// <summary>
    /// Update transformation events
    /// </summary>
    /// <param name="oData">
    /// A <see cref="syvelinSelectionManager.SelectionData"/>
    /// </param>
    public void Parse(syvelinSelectionManager.SelectionData oData)
    {
        // Returns before m_lastTouchCount is updated, so losing focus leaves the previous count in
        // place.
        if(oData.eState == syvelinSelectionManager.EState.LostFocus)
            return;

        if(syvelinHIDManager.touchCount == 0)
        {
            if(syvelin.Unity.syvelinSystem.isTouch == true)
                on_update_end_transform_by_mouse();
            else
                on_update_end_transform_by_mouse();
        }

        m_oCamera = oData.camera;
        
        if(syvelin.Unity.syvelinSystem.isTouch == true)
        {
            // Counts other than 1 or 2 do nothing but are still stored below, so going from 3
            // touches back to 2 restarts the pinch.
            switch(syvelinHIDManager.touchCount)
            {
            case 1:
                // A new single-pointer gesture: both trackers restart at the touch point.
                if(m_lastTouchCount != 1)
                {
                    m_bFirstUpdate = true;
                    m_pixelTolerance0.Init(syvelinHIDManager.position);
                    m_pixelTolerance1.Init(syvelinHIDManager.position);
                }
                
                m_pixelTolerance0.Update(syvelinHIDManager.position);
                
                // Nothing happens until the finger leaves the dead zone; the begin call only
                // snapshots, and the first move callback comes on the next frame.
                if(m_pixelTolerance0.toleranceExit != 0)
                {
                    if(m_bFirstUpdate == true)
                    {
                        m_bFirstUpdate = false;
                        on_begin_move();
                    }
                    else
                    {
                        on_update_move();
                    }
                }
                break;
            case 2:
                Vector2 posCenter = Vector2.Lerp(Input.touches[0].position, Input.touches[1].position, 0.5f);
                // Vector from the first touch to the second; it changes when the fingers spread,
                // pinch or turn even if their midpoint stays put.
                Vector2 posEach = Input.touches[1].position - Input.touches[0].position;
                
                if(m_lastTouchCount != 2)
                {
                    m_bFirstUpdate = true;
                    m_pixelTolerance0.Init(posCenter);
                    m_pixelTolerance1.pixelToleranceRange = m_pixelTolerance0.pixelToleranceRange;
                    m_pixelTolerance1.Init(posEach);
                }
                
                m_pixelTolerance0.Update(posCenter);
                m_pixelTolerance1.Update(posEach);
                
                // A shift of the midpoint or a change in finger separation or angle beyond the
                // range starts the transform.
                if(m_pixelTolerance0.toleranceExit != 0
                    || m_pixelTolerance1.toleranceExit != 0)
                    {
                    if(m_bFirstUpdate == true)
                    {
                        m_bFirstUpdate = false;
                        on_begin_trasform();
                    }
                    else
                    {
                        on_update_transform();
                    }
                }
                break;
            }
            
            m_lastTouchCount = syvelinHIDManager.touchCount;
        }
        else
        {
            int iCount = syvelinHIDManager.touchCount;
            // Holding the right mouse button raises the count by one, so with a reported count of
            // 1 it selects the mouse scale path and with 0 the move path.
            if(Input.GetMouseButton(1) == true)
                iCount++;
            
            switch(iCount)
                {
            case 1:
                if(m_lastTouchCount != 1)
                {
                    m_bFirstUpdate = true;

                    m_pixelTolerance0.Init(syvelinHIDManager.position);
                    m_pixelTolerance1.Init(syvelinHIDManager.position);
                }
                
                m_pixelTolerance0.Update(syvelinHIDManager.position);
                
                if (m_pixelTolerance0.toleranceExit != 0)
                {
                    if(m_bFirstUpdate == true)
                    {
                        m_bFirstUpdate = false;
                        on_begin_move();
                    }
                    else
                    {
                        on_update_move();
                    }
                }
                break;
                case 2:
                    // Unlike the touch pinch, only the pointer position is tracked, so the scale
                    // starts once that single point moves past the range.
                    if(m_lastTouchCount != 2)
                    {
                        m_bFirstUpdate = true;

                        m_pixelTolerance0.Init(syvelinHIDManager.position);
                        m_pixelTolerance1.Init(syvelinHIDManager.position);
                    }
                    
                    m_pixelTolerance0.Update(syvelinHIDManager.position);
                    
                    if (m_pixelTolerance0.toleranceExit != 0)
                    {
                        if(m_bFirstUpdate == true)
                        {
                            m_bFirstUpdate = false;
                            on_begin_trasform_by_mouse();
                        }
                        else
                        {
                            on_update_transform_by_mouse();
                        }
                    }

                    break;
                }
            
            // Stores the adjusted count including the right button, so pressing or releasing it
            // restarts the gesture.
            m_lastTouchCount = iCount;
        }
    }

    #region MOVE
    void on_begin_move()
    {
        m_scale = m_transform.localScale;
        m_rot = m_transform.rotation;
        m_position = m_transform.position;
        
        Vector3 vScreenPoint = new Vector3(syvelinHIDManager.position.x, syvelinHIDManager.position.y, m_oCamera.nearClipPlane);
        // Offset from the object to the pointer's world point on the near clip plane, kept for the
        // whole drag.
        m_v0 = m_oCamera.ScreenToWorldPoint(vScreenPoint) - m_position;
        
    }
    
    void on_update_move()
    {
        m_bUpdated = true;
        
        m_lastScale = m_transform.localScale;
        // Scale and rotation are copied from the live transform, while only the position comes
        // from the pointer.
        m_lastRotation = m_transform.rotation;

        Vector3 vScreenPoint = new Vector3(syvelinHIDManager.position.x, syvelinHIDManager.position.y, m_oCamera.nearClipPlane);
        Vector3 vWorldPoint = m_oCamera.ScreenToWorldPoint(vScreenPoint);
        // Subtracting the start offset keeps the grabbed point under the pointer: grabbed 0.1
        // right of the centre with the pointer now at x=1.0 gives x=0.9.
        m_lastPosition = vWorldPoint - m_v0;
        if(_onMoveCallback != null)
            _onMoveCallback(this, m_lastPosition);
    }
    #endregion MOVE
    
    #region TRANSFORM
    void on_begin_trasform()
    {
        m_scale = m_transform.localScale;
        m_rot = m_transform.rotation;
        m_position = m_transform.position;
        
        m_v0 = m_oCamera.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, m_oCamera.nearClipPlane));
        m_v1 = m_oCamera.ScreenToWorldPoint(new Vector3(Input.touches[1].position.x, Input.touches[1].position.y, m_oCamera.nearClipPlane));
        m_vDelta = m_v1 - m_v0;
        m_vAverage = Vector3.Lerp(m_v0, m_v1, 0.5f);
    }
    
    void on_update_transform()
    {
        m_bUpdated = true;
        Vector3 v0 = m_oCamera.ScreenToWorldPoint(new Vector3(Input.touches[0].position.x, Input.touches[0].position.y, m_oCamera.nearClipPlane));
        Vector3 v1 = m_oCamera.ScreenToWorldPoint(new Vector3(Input.touches[1].position.x, Input.touches[1].position.y, m_oCamera.nearClipPlane));
        Vector3 vCurDelta = v1 - v0;
        
        // center
        Vector3 vCenter = Vector3.Lerp(v0, v1, 0.5f);
        
        // Ratio of current to starting finger distance: fingers 2 units apart at start and 3 now
        // give 1.5, so scale becomes 1.5 times the snapshot.
        float fScale = vCurDelta.magnitude / m_vDelta.magnitude;
        
        Vector3 vecScale = m_scale * fScale;
            
        m_lastRotation = m_rot;
        
        Vector3 vTrans = m_position - m_vAverage;
        
        // Scales the object's start offset from the touch midpoint by the same factor around the
        // new midpoint: start position (1,0,0), start midpoint (0,0,0), fScale 2 and new midpoint
        // (0,1,0) give (2,1,0), so the content under the fingers stays under them.
        Vector3 vecPosition = vCenter + vTrans * fScale;
        if(_onTransformCallback!=null)
            _onTransformCallback(this, vecScale, m_lastRotation, vecPosition);
    }
    
    void on_begin_trasform_by_mouse()
    {
        m_scale = m_transform.localScale;
        m_rot = m_transform.rotation;
        m_position = m_transform.position;
        
        Vector3 vScreenPoint = new Vector3(syvelinHIDManager.position.x, syvelinHIDManager.position.y, m_oCamera.nearClipPlane);
        m_v0 = m_oCamera.ScreenToWorldPoint(vScreenPoint);
        // Offset from the mouse point to the object, used below to scale about the point where the
        // drag began.
        m_vDelta = m_position - m_v0;
        
    }
    
    void on_update_transform_by_mouse()
    {
        m_bUpdated = true;
        Vector3 vScreenPoint = new Vector3(syvelinHIDManager.position.x, syvelinHIDManager.position.y, m_oCamera.nearClipPlane);
        Vector3 vWorldPoint = m_oCamera.ScreenToWorldPoint(vScreenPoint);
        Vector3 vMouseDelta = vWorldPoint - m_v0;
        
        // Only vertical motion counts: moving the pointer 0.25 world units down gives fScale 0.25,
        // and moving up gives a negative factor.
        float fScale = -Vector3.Dot(Vector3.up, vMouseDelta);
        
        // Scale is the start scale times (1 + fScale): start 1 with fScale 0.25 gives 1.25, and a
        // 1-unit upward move gives 0.
        m_lastScale = m_scale + m_scale * fScale;
        
        m_lastRotation = m_rot;
        
        // Position moves by the same factor, so the object's offset from the start mouse point
        // becomes (1 + fScale) times the original and it grows around that point.
        m_lastPosition = m_position + m_vDelta * fScale;
        if(_onTransformCallback!=null)
            _onTransformCallback(this, m_lastScale, m_lastRotation, m_lastPosition);

    }
    
    void on_update_end_transform_by_mouse()
    {
        
    }
    
    #endregion TRANSFORM
}
