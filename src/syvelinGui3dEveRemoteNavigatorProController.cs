/*
 * Builds an on-screen joystick. A transparent base item holds a draggable stick image, a square
 * axis graphic, four corner function images and a text mesh, all laid out by update_presentation.
 * Dragging the stick past a sixth of the base's shorter side clamps it there and, once per press,
 * raises onCoroutineStart with left, right, up or down. The hosting MonoBehaviour turns that into
 * repeated onCommandCallback calls timed by getCommandTime. Releasing raises onEndDrag, and taps
 * on the stick or a function image raise onCommandCallback directly.
 */
using UnityEngine;

public class syvelinGui3dEveRemoteNavigatorProController : syvelinIGui3dBaseController, syvelinIGui3dEveRemoteNavigatorProController {
    private syvelinGui3dItem _baseItem;
    private syvelinIGui3dImageProController _joystick;
    private syvelinIGui3dButtonProController _axis;
    /// <summary>
    /// Fixed at four; the code indexes 0 to 3 directly and maps them to function0 to function3.
    /// </summary>
    private syvelinIGui3dImageProController[] _functionButton = new syvelinIGui3dImageProController[4];
    private syvelinGui3dMeshText _textItem;
    
    private MonoBehaviour _behaviour;
    private float _zHeight;
    
    private syvelinGui3dEveRemoteNavigatorEvent _onEndDrag;
    private syvelinGui3dEveRemoteNavigatorCommandEvent _onCommandCallback;
    private syvelinGui3dEveRemoteNavigatorCommandEvent _onCoroutineStart;
    
    /// <summary>
    /// first means the stick's drag lock is still being chosen for this press, and sendCommand
    /// means this press has not fired its direction yet; onDown resets both. maxX and maxY are the
    /// clamp distances set by update_presentation.
    /// </summary>
    private bool first = true;
    private float maxX;
    private float maxY;
    
    private bool sendCommand = true;

	//command time
	private msNavigatorCommand _lastCommand = msNavigatorCommand.unknow;
    /// <summary>
    /// Repeat intervals in seconds, one per command. -1 means none was set, and co_SendCommand then
    /// sends the command only once.
    /// </summary>
    private float upTime = -1;
    private float downTime = -1;
    private float leftTime = -1;
    private float rigthTime = -1;
    private float function0Time = -1;
    private float function1Time = -1;
    private float function2Time = -1;
    private float function3Time = -1;
    private float clickTime = -1;
	
	#region ====================================== Propreties ======================================
    // Event provoked when is released the finger from navigator remote control 
    public syvelinGui3dEveRemoteNavigatorEvent onEndDrag {
        get {
            return _onEndDrag;
        }
        set {
            _onEndDrag = value;
        }
    }

    // Event provoked when a command is trigered
    public syvelinGui3dEveRemoteNavigatorCommandEvent onCommandCallback {
        get {
            return _onCommandCallback;
        }
        set {
            _onCommandCallback = value;
        }
    }

    // Event provoked when a coroutine command is trigered
    public syvelinGui3dEveRemoteNavigatorCommandEvent onCoroutineStart {
        get {
            return _onCoroutineStart;
        }
        set {
            _onCoroutineStart = value;
        }
    }

    // Last command ploat by the control
    public msNavigatorCommand lastCommand {
        get {
            return _lastCommand;
        }
        set {
            _lastCommand = value;
        }
    }
	// 3d item joytick
	public syvelinIGui3dImageProController joystick {
		get {
            return _joystick;
        }
	}
	// 3d item
	public syvelinIGui3dItem item {
		get {
            return _baseItem;
        }
	}
	//3d mesh text
	public syvelinIGui3dMeshText text {
		get {
            return _textItem;
        }
	}
    #endregion
	
	#region ====================================== MonoBehaviour ======================================
	public float zHeight {
		get {
            return _zHeight;
        }
	} 
    
    // initial method to set the navigator control
    public void onAwake(MonoBehaviour behaviour) {
        _behaviour = behaviour;
        GameObject oObj=_behaviour.gameObject;
        _baseItem = new syvelinGui3dItem();
        _baseItem.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
        _baseItem.onScreenChangedCallback += onScreenChanged;
        _baseItem.onLayerChangedCallback += onLayerChanged;
        _baseItem.onSizeChangedCallback += onSizeChanged;
        _baseItem.onTransparencyCallback += onTransparencyChanged;
        // The base draws nothing itself (fully transparent color, no texture), so only its
        // children show.
        _baseItem.mesh.color = new Color(0, 0, 0, 0);
        _baseItem.mesh.texture = null;
        
        Vector3 oPos = new Vector3(0f, 0, -0.001f);
        _textItem = new syvelinGui3dMeshText();
        _textItem.Init();
        _textItem.gameObject.name = "_textItem";
        _textItem.text = string.Empty;
        _textItem.anchor = TextAnchor.MiddleCenter;
		_textItem.color = syvelin.Unity.Gui.System.skin.textColor; 
        _textItem.gameObject.transform.parent = oObj.transform;
            _textItem.gameObject.transform.localPosition = oPos;
            
        
        _joystick = syvelin.Unity.Gui.System.CreateImage();
        _joystick.letterBox = true;
        _joystick.item.transform.parent = _baseItem.transform;
        _joystick.item.name = "_remoteControllerButton";
        _joystick.item.mesh.texture = null;
        _joystick.item.mesh.color = Color.white;
        // Down, move and up drive the drag logic; a click on the stick is sent as
        // msNavigatorCommand.click.
        _joystick.item.selectionCallbacks.onDownCallback += onDown;
        _joystick.item.selectionCallbacks.onClickedCallback += onClicked;
        _joystick.item.selectionCallbacks.onUpCallback += onUp;
        _joystick.item.selectionCallbacks.onMoveCallback += onMove;
        _joystick.item.isDraggable = true;
        _joystick.item.mesh.color = new Color(0, 0, 0, 0);
        _joystick.image = syvelin.Unity.Gui.System.skin.eveNavigatorTexture;
        _joystick.imageScale = new Vector3(0.4f, 0.4f);
        _joystick.text.text = string.Empty;
        _joystick.text.Update();
        
        //Axis button
        _axis = syvelin.Unity.Gui.System.CreateButton();
        _axis.item.gameObject.transform.parent = oObj.transform;
        _axis.text.text = string.Empty;
        _axis.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveAxisTexture;
        _axis.item.mesh.color = new Color32(186, 186, 186, 255);
        _axis.onGfxStateCallback = delegate(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState) {            
        };
        _axis.item.mesh.scale = new Vector3(0.9f, 0.9f);
        _axis.item.mesh.Update();
        
        //Function buttons
        for(int i=0; i<_functionButton.Length;i++){
            _functionButton[i] = syvelin.Unity.Gui.System.CreateImage();
            _functionButton[i].item.gameObject.transform.parent = oObj.transform;
            _functionButton[i].text.text = string.Empty;
            _functionButton[i].item.name = "_functionButton" + i.ToString();
            _functionButton[i].image = syvelin.Unity.Gui.System.skin.itemBackgroundTexture;
            _functionButton[i].item.mesh.color = new Color32(0, 0, 0, 0);
            _functionButton[i].item.mesh.texture = null;
            _functionButton[i].imageScale = new Vector3(0.5f, 0.5f);
            _functionButton[i].item.mesh.Update();
            _functionButton[i].letterBox = true;
        }
        // Each handler sends its function command and records it in lastCommand, both only while
        // onCommandCallback is set.
        _functionButton[0].item.selectionCallbacks.onClickedCallback += delegate(syvelinSelectionManager.SelectionData oData) {
            if(_onCommandCallback != null){
                _onCommandCallback(this, msNavigatorCommand.function0);
                _lastCommand = msNavigatorCommand.function0;
            }
        };
        _functionButton[1].item.selectionCallbacks.onClickedCallback += delegate(syvelinSelectionManager.SelectionData oData) {
            if(_onCommandCallback != null){
                _onCommandCallback(this, msNavigatorCommand.function1);
                _lastCommand = msNavigatorCommand.function1;
            }
        };
        _functionButton[2].item.selectionCallbacks.onClickedCallback += delegate(syvelinSelectionManager.SelectionData oData) {
            if(_onCommandCallback != null){
                _onCommandCallback(this, msNavigatorCommand.function2);
                _lastCommand = msNavigatorCommand.function2;
            }
        };
        _functionButton[3].item.selectionCallbacks.onClickedCallback += delegate(syvelinSelectionManager.SelectionData oData) {
        if(_onCommandCallback != null){
                _onCommandCallback(this, msNavigatorCommand.function3);
                _lastCommand = msNavigatorCommand.function3;
            }
        };
        // zHeight reports the text's -0.001 offset.
        _zHeight = oPos.z;
    }
    #endregion
    public void Update() {
        update_presentation();
    }

    public void onDestroy() {
        _textItem.Term();
        _baseItem.Term();
    }

    private void onScreenChanged(float w, float h) {
        update_presentation();
    }

    /// <summary>
    /// Copies the GameObject's new layer to the text, base, stick, axis and every function image so
    /// the whole control shares one layer.
    /// </summary>
    private void onLayerChanged(GameObject oObj, int previousLayer) {
        int iLayer = oObj.layer;
        _textItem.gameObject.layer = _baseItem.layer = _joystick.item.layer = _axis.item.layer = iLayer;
        for(int i=0; i<_functionButton.Length;i++){
            _functionButton[i].item.layer = iLayer;
        }
    }

    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize) {
       update_presentation();
    }

    /// <summary>
    /// Applies the same transparency to every part of the control.
    /// </summary>
    private void onTransparencyChanged(float transparency) {
        _textItem.transparency = _baseItem.transparency = _joystick.item.transparency = _axis.item.transparency = transparency;
        for(int i=0; i<_functionButton.Length;i++){
            _functionButton[i].item.transparency = transparency;
        }
    }

    private void onClicked(syvelinSelectionManager.SelectionData oData) {
        if(_onCommandCallback != null){
            _onCommandCallback(this, msNavigatorCommand.click);
            _lastCommand = msNavigatorCommand.click;
        }
    }

    /// <summary>
    /// Each new press re-arms drag-lock detection, dragging and the one-shot direction command, all
    /// of which onMove turns off.
    /// </summary>
    private void onDown(syvelinSelectionManager.SelectionData oData) {
        first = true;
        _joystick.item.isDraggable = true;
        sendCommand = true;
    }

    /// <summary>
    /// Passing true for all three SetDragAxes flags undoes the lock onMove applied, before the host
    /// returns the stick to rest.
    /// </summary>
    private void onUp(syvelinSelectionManager.SelectionData oData) {
        _joystick.item.SetDragAxes(true,true,true);
        if(_onEndDrag != null){
            _onEndDrag(this);
        }
    }

    /// <summary>
    /// While first is set, this frame's syvelinHIDManager.deltaPosition picks the lock. A vertical
    /// gesture passes false as the first SetDragAxes flag, and a horizontal one passes false as the
    /// second. The choice becomes final once the stick is more than 0.04 from its local origin on
    /// either axis. Then a horizontal limit, checked before the vertical one, snaps the stick onto
    /// that axis at the limit, fires the direction if sendCommand is still set, and stops dragging
    /// until the next press.
    /// </summary>
    private void onMove(syvelinSelectionManager.SelectionData oData) {
        
        if(first) {
            msGesture hit = Angle(syvelinHIDManager.deltaPosition.normalized);
            if(hit == msGesture.down || hit == msGesture.up){
                _joystick.item.SetDragAxes(false, true, true);
            } else if (hit == msGesture.rigth || hit == msGesture.left){
                _joystick.item.SetDragAxes(true, false, true);
            }
            if(Mathf.Abs(_joystick.item.transform.localPosition.x) > 0.04f || Mathf.Abs(_joystick.item.transform.localPosition.y) > 0.04f){
                first = false;
            }
        }
        
        // Example: with maxX = 0.05, a stick at x = -0.06 is set to (-0.05, 0) and left is sent.
        // Further moves in this press send nothing, because sendCommand is now false.
        if(Mathf.Abs(_joystick.item.transform.localPosition.x) >= maxX){
            if (_joystick.item.transform.localPosition.x < 0){
                _joystick.item.transform.localPosition = new Vector3(-maxX, 0, _joystick.item.transform.localPosition.z);
                if(sendCommand){
                    if(_onCoroutineStart != null){
                        _onCoroutineStart(this, msNavigatorCommand.left);
                    }
                    sendCommand = false;
                }
            } else {
                _joystick.item.transform.localPosition = new Vector3(maxX, 0, _joystick.item.transform.localPosition.z);
                if(sendCommand){
                    if(_onCoroutineStart != null){
                        _onCoroutineStart(this,msNavigatorCommand.rigth);
                    }
                    sendCommand = false;
                }
            }
            _joystick.item.isDraggable = false;
        } else if(Mathf.Abs(_joystick.item.transform.localPosition.y) >=  maxY){
            if (_joystick.item.transform.localPosition.y < 0){
                if(sendCommand){
                    _joystick.item.transform.localPosition = new Vector3(0, -maxY, _joystick.item.transform.localPosition.z);
                    if(_onCoroutineStart != null){
                        _onCoroutineStart(this, msNavigatorCommand.down);
                    }
                    sendCommand = false;
                }
            } else {
                _joystick.item.transform.localPosition = new Vector3(0, maxY, _joystick.item.transform.localPosition.z);
                if(sendCommand){
                    if(_onCoroutineStart != null){
                        _onCoroutineStart(this,msNavigatorCommand.up);
                    }
                    sendCommand = false;
                }
            }
            _joystick.item.isDraggable = false;
        }
    }

    /// <summary>
    /// Classifies a direction by its angle in degrees, shifted from the -180..180 of Atan2 to
    /// 0..360: up covers (45, 135], left (135, 225], down (225, 315], and right the rest. Example:
    /// (0.3, 0.9) gives about 71.6 degrees, so up; (0.9, -0.3) gives -18.4, shifted to 341.6, so
    /// right. A zero vector gives Atan2(0, 0) = 0 and counts as right.
    /// </summary>
    msGesture Angle(Vector3 rotationVector) {
        float angle = Mathf.Atan2(rotationVector.y , rotationVector.x) * Mathf.Rad2Deg;
        if(angle < 0){
            angle += 360;
        }
        if(angle > 45 && angle <= 135) {
            return msGesture.up;
        } else if(angle > 135 && angle <= 225) {
            return msGesture.left;
        } else if(angle > 225 && angle <= 315) {
            return msGesture.down;
        } else if(angle > 315 && angle < 365) {
            return msGesture.rigth;
        } else if(angle >= 0 && angle <= 45){
            return msGesture.rigth;
        } else {
            Debug.Log(angle);
            return msGesture.unknow;
        }
    }

    /// <summary>
    /// Positions here mark an item's top-left corner, with y growing negative downward, so (W -
    /// w)/2, -(H - h)/2 centers a child and the four corner formulas place the function images. The
    /// stick takes the full base size, so it rests at (0, 0) with z -0.002. Example: a 0.6 by 0.3
    /// base gives maxX = maxY = 0.05, a 0.3 square axis at (0.15, 0), and 0.15 by 0.075 function
    /// images in the corners, 0.001 further toward negative z than the stick.
    /// </summary>
    void update_presentation() {
        _joystick.item.size = _baseItem.size;
        _joystick.item.transform.localPosition = new Vector3((_baseItem.size.x - _joystick.item.size.x)/2, -(_baseItem.size.y - _joystick.item.size.y)/2, -0.002f);
        
        // The limit is a sixth of the shorter side, so the axis graphic below, six limits wide, is
        // a square spanning that side.
        if(_baseItem.size.x >= _baseItem.size.y){
            maxX = maxY = _baseItem.size.y/6;
        } else {
            maxX = maxY = _baseItem.size.x/6;
        }
        _axis.item.size = new Vector3(maxX * 6, maxY * 6);
        _axis.item.transform.localPosition = new Vector3((_baseItem.size.x - _axis.item.size.x)/2, -(_baseItem.size.y - _axis.item.size.y)/2, 0f);
        for(int i=0; i<_functionButton.Length;i++){
            _functionButton[i].item.size = new Vector3(_baseItem.size.x/4, _baseItem.size.y/4);
        }
        _functionButton[0].item.transform.localPosition = new Vector3(0, 0, _joystick.item.transform.localPosition.z - 0.001f );
        _functionButton[1].item.transform.localPosition = new Vector3(_baseItem.size.x - _functionButton[1].item.size.x, 0, _joystick.item.transform.localPosition.z - 0.001f );
        _functionButton[2].item.transform.localPosition = new Vector3(0, -(_baseItem.size.y - _functionButton[2].item.size.y) , _joystick.item.transform.localPosition.z - 0.001f );
        _functionButton[3].item.transform.localPosition = new Vector3(_baseItem.size.x - _functionButton[3].item.size.x, -(_baseItem.size.y - _functionButton[2].item.size.y), _joystick.item.transform.localPosition.z - 0.001f );
    }

	// command methods
    public void setCommandTime(float value, msNavigatorCommand command){
        switch(command){
            case msNavigatorCommand.click:
                clickTime = value;
                break;
            case msNavigatorCommand.down:
                downTime = value;
                break;
            case msNavigatorCommand.function0:
                function0Time = value;
                break;
            case msNavigatorCommand.function1:
                function1Time = value;
                break;
            case msNavigatorCommand.function2:
                function2Time = value;
                break;
            case msNavigatorCommand.function3:
                function3Time = value;
                break;
            case msNavigatorCommand.left:
                leftTime = value;
                break;
            case msNavigatorCommand.rigth:
                rigthTime = value;
                break;
            case msNavigatorCommand.up:
                upTime = value;
                break;
        }
    }

    /// <summary>
    /// Returns -1 for any command without a field, as well as for one never set.
    /// </summary>
    public float getCommandTime(msNavigatorCommand command){
        float time = -1;
        switch(command){
            case msNavigatorCommand.click:
                time = clickTime;
                break;
            case msNavigatorCommand.down:
                time = downTime;
                break;
            case msNavigatorCommand.function0:
                time = function0Time;
                break;
            case msNavigatorCommand.function1:
                time = function1Time;
                break;
            case msNavigatorCommand.function2:
                time = function2Time;
                break;
            case msNavigatorCommand.function3:
                time = function3Time;
                break;
            case msNavigatorCommand.left:
                time = leftTime;
                break;
            case msNavigatorCommand.rigth:
                time = rigthTime;
                break;
            case msNavigatorCommand.up:
                time = upTime;
                break;
        }
        return time;
    }

    /// <summary>
    /// Replaces the image and tint of the function image matching function0 to function3; other
    /// commands do nothing. The array slots stay null until onAwake fills them, which is what the
    /// null checks cover.
    /// </summary>
    public void setFunctionButton(Texture2D icon, Color32 color, msNavigatorCommand command){
        switch(command){
            case msNavigatorCommand.function0:
                if(_functionButton[0] != null){
                    _functionButton[0].image = icon;
                    _functionButton[0].imageColor = color;
                }
                break;
            case msNavigatorCommand.function1:
                if(_functionButton[1] != null){
                    _functionButton[1].image = icon;
                    _functionButton[1].imageColor = color;
                }
                break;
            case msNavigatorCommand.function2:
                if(_functionButton[2] != null){
                    _functionButton[2].image = icon;
                    _functionButton[2].imageColor = color;
                }
                break;
            case msNavigatorCommand.function3:
                if(_functionButton[3] != null){
                    _functionButton[3].image = icon;
                    _functionButton[3].imageColor = color;
                }
                break;
        }
    }
}
