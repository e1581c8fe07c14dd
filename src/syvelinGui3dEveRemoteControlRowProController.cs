/*
 * Extends a list row with a small square remote-control button. The row itself is built by an
 * inner row controller, and the button is added as a child of the same GameObject. The row item's
 * callbacks keep the button sized, positioned, layered and faded along with the row. Clicking the
 * button raises onRemoteControlPopUpClick with this row as sender. onAwake has to run before
 * Update or any callback, because update_presentation reads _remoteButton and only onAwake creates
 * it.
 */
using UnityEngine;

public class syvelinGui3dEveRemoteControlRowProController : syvelinIGui3dBaseController, syvelinIGui3dEveRemoteControlRowProController {
    private MonoBehaviour _behaviour;
    /// <summary>
    /// Inner row that owns the item, mesh and text; most properties below pass straight through to
    /// it.
    /// </summary>
    private syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();
    
    private syvelinIGui3dButtonProController _remoteButton;
    
    private syvelinGui3dEveRemoteControlRowProEvent _onRemoteControlPopUpClick;
    
    
    private Texture2D iconTexture;
    private Color32 iconColor;
    private Vector2 iconTextureSize;
    private Vector2 iconTextureOffset;
    
    private bool _switchState = false;
    
    private float _zHeight;


    #region ====================================== propreties ====================================== 
    public syvelinGui3dEveRemoteControlRowProEvent onRemoteControlPopUpClick {
		get {
            return _onRemoteControlPopUpClick;
        }
		set {
            _onRemoteControlPopUpClick = value;
        }
	}

    public bool isFeedbackBarVisible {
        get { return _baseItem.isFeedbackBarVisible; }
        set { _baseItem.isFeedbackBarVisible = value; }
    }

    public bool isArrowSubMenuVisible {
        get { return _baseItem.isArrowSubMenuVisible; }
        set { _baseItem.isArrowSubMenuVisible = value; }
    }
	
	public syvelinGui3dEveRowProController baseItemRow {
		get { return _baseItem; }
	}
	
    public syvelinIGui3dItem item {
		get { return _baseItem.item; }
	}
	
	public syvelinIGui3dMeshText text {
		get {
            return _baseItem.text;
        }
	}
    #endregion
	
	#region ====================================== MonoBehaviour ======================================
	public float zHeight {
		get {
            return _zHeight;
        }
	} 
    #endregion

    public void Update() {
        update_presentation();
    }

    public void onAwake(MonoBehaviour behaviour) {
        _behaviour = behaviour;
        GameObject oObj = _behaviour.gameObject;
        _baseItem.onAwake(behaviour);
        // These subscriptions let resizes and screen changes re-run update_presentation, and let
        // layer and transparency changes reach the button too.
        _baseItem.item.onScreenChangedCallback += onScreenChanged;
        _baseItem.item.onLayerChangedCallback += onLayerChanged;
        _baseItem.item.onSizeChangedCallback += onSizeChanged;
        _baseItem.item.onTransparencyCallback += onTransparencyChanged;
        _baseItem.text.anchor = TextAnchor.MiddleLeft;
        _baseItem.item.mesh.textureSize = new Vector2(1f, 2f);
        
        
        // Only the z of oPos is used: the button sits 0.001 toward negative z from the row, and
        // zHeight later reports that same -0.001.
        Vector3 oPos = new Vector3(0f, 0f, -0.001f);
        _remoteButton = syvelin.Unity.Gui.System.CreateButton();
        _remoteButton.item.gameObject.transform.parent = oObj.transform;
        _remoteButton.item.gameObject.transform.localPosition = new Vector3(_remoteButton.item.gameObject.transform.localPosition.x, _remoteButton.item.gameObject.transform.localPosition.y, oPos.z);
        _remoteButton.text.text = string.Empty;
        _remoteButton.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveRemoteTexture;
        _remoteButton.item.mesh.color = Color.white;
        _remoteButton.onGfxStateCallback = delegate(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState) {            
        };
        // Forwards the click with this row, not the button, as sender; nothing happens while no
        // handler is set.
        _remoteButton.onClickedCallback += delegate(syvelinIGui3dButtonProController sender) {
            if (_onRemoteControlPopUpClick != null) {
                _onRemoteControlPopUpClick(this);
            }
        };
        _zHeight = oPos.z;
    }

    public void onDestroy() {
        _baseItem.onDestroy();
    }

    private void onScreenChanged(float w, float h) {
        update_presentation();
    }

    private void onLayerChanged(GameObject oObj, int previousLayer) {
        int iLayer = oObj.layer;
        _baseItem.item.layer = iLayer;
        _remoteButton.item.layer = iLayer;
    }

    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize) {
       update_presentation();
    }

    private void onTransparencyChanged(float transparency) {
        _baseItem.item.transparency = transparency;
        _remoteButton.item.transparency = transparency;
    }

    /// <summary>
    /// Makes the button a square whose side is half of what CalculateHeightRow(0) returns. Its x
    /// leaves half a side of margin at the row's right edge, and its y is half the row height down,
    /// raised by half a side. Example: if that height is 0.4 and the row is 2.0 by 0.4, the side is
    /// 0.2, x = 2.0 - 0.2 - 0.1 = 1.7 and y = -0.2 + 0.1 = -0.1.
    /// </summary>
    void update_presentation(){
        Vector3 vSize = _baseItem.item.size;
        _remoteButton.item.size = new Vector3(msUtility.CalculateHeightRow(0)/2, msUtility.CalculateHeightRow(0)/2, 0);
        _remoteButton.item.gameObject.transform.localPosition = new Vector3(vSize.x - _remoteButton.item.size.x -(_remoteButton.item.size.x)*(0.5f), -vSize.y/2 + _remoteButton.item.size.y/2, _baseItem.item.transform.localPosition.z - 0.001f );
    }

    public void setPopUpIcon(Texture2D texture, Color32 color, Vector2 textureOffset, Vector2 textureSize){
        iconTexture = texture;
        iconColor = color;
        iconTextureOffset = textureOffset;
        iconTextureSize = textureSize;
    }   
}
