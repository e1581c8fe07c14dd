/*
 * Builds a button that shows an icon image to the left of its text and sizes its background to fit
 * both, never narrower than minWidth. It wraps a base button controller. onAwake must run before
 * anything else: it initialises the base button, subscribes to the item's screen, layer, size and
 * transparency callbacks, and creates the icon as a child of the button's transform. A click on
 * either the base button or the icon is forwarded to onClickedCallback with this controller as
 * sender. update_presentation runs from Update and on screen or size changes, and lays out the
 * icon, text and background.
 */
using syvelin.Unity.Gui;
using UnityEngine;
using gui3ds = syvelin.Unity.Gui.System;

public class syvelinGui3dEveRemoteControlButtonProController : syvelinIGui3dBaseController, syvelinIGui3dEveRemoteControlButtonProController
{
  private syvelinIGui3dImageProController _icon;
  private float _minWidth;
  private syvelinGui3dEveRemoteControlButtonProEvent _onClickedCallback;
  /// <summary>
  /// Depth offset for the icon, set in onAwake to the base zHeight minus 0.001; it stays 0 until
  /// onAwake runs.
  /// </summary>
  private float _zHeight;
  private syvelinGui3dButtonProController _base = new syvelinGui3dButtonProController();
  /// <summary>
  /// Stays -1 until a caller assigns ID; the remote-control panel sets it to the source or option
  /// index and reads it back from the click sender.
  /// </summary>
  private int id = -1;

  /// <summary>
  /// This is a button controller for the composition button system.
  /// </summary>
  public syvelinGui3dEveRemoteControlButtonProController()
  {
  }

  public syvelinIGui3dImageProController icon
  {
    get { return _icon; }
  }

  public float minWidth
  {
    get
    {
      return _minWidth;
    }
    set
    {
      _minWidth = value;
    }
  }
  public int ID
  {
    get
    {
      return id;
    }
    set
    {
      id = value;
    }
  }

  /// <summary>Add or remove a callback that is called when the button is pressed.</summary>
  public syvelinGui3dEveRemoteControlButtonProEvent onClickedCallback
  {
    get { return _onClickedCallback; }
    set { _onClickedCallback = value; }
  }

  /// <summary>Gets the common properties and tools to manipulate the gui3d item.</summary>
  public syvelinIGui3dItem item
  {
    get { return _base.item; }
  }

  /// <summary>Gets text attached to the gui3d item.</summary>
  public syvelinIGui3dMeshText text
  {
    get { return _base.text; }
  }

  /// <summary>Get the size of the background.</summary>
  public float zHeight
  {
    // Combines the base button's depth with the icon offset, so the value is only meaningful after
    // onAwake has set _zHeight.
    get { return _base.zHeight + _zHeight; }
  }

  /// <summary>This method is used to refresh/update the look or position.</summary>
  public void Update()
  {
    _base.Update();
    update_presentation();
  }

  /// <summary>This method gets called everytime after the Awake Unity callback gets called.</summary>
  public void onAwake(MonoBehaviour behaviour)
  {
    _base.onAwake(behaviour);

    _base.onGfxStateCallback += onGfxState;

    _base.text.text = "text";
    _base.text.Update();
    _base.item.mesh.texture = null;
    _base.item.mesh.color = gui3ds.skin.eveBackgroundColorB;
    _base.item.mesh.texture = gui3ds.skin.eveBackgroundTexture;
    _base.item.mesh.Update();
    // Replaces the base sender with this wrapper, so subscribers receive the composed controller
    // and can read its ID.
    _base.onClickedCallback += delegate(syvelinIGui3dButtonProController sender)
    {
      if (_onClickedCallback != null)
      {
        _onClickedCallback(this);
      }
    };
    // item returns _base.item, so these subscriptions depend on _base.onAwake having run first.
    item.onScreenChangedCallback += onScreenChanged;
    item.onLayerChangedCallback += onLayerChanged;
    item.onSizeChangedCallback += onSizeChanged;
    item.onTransparencyCallback += onTransparencyChanged;

    Vector3 v3ZeroZ = Vector3.zero;
    v3ZeroZ.z = _base.zHeight - 0.001f;

    _icon = gui3ds.CreateImage();
    _icon.item.transform.parent = _base.item.transform;
    _icon.item.name = "_icon";

    _icon.text.text = string.Empty;
    _icon.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
    _icon.text.Update();
    _icon.item.mesh.texture = null;
    // Makes the icon's own background fully transparent so only its image shows over the button.
    _icon.item.mesh.color = new Color(0, 0, 0, 0);
    _icon.imageScale = new Vector3(0.7f, 0.7f);
    _icon.image = gui3ds.skin.itemBackgroundTexture;
    _icon.letterBox = true;
    // Clicks that land on the icon are forwarded the same way as base clicks, so either surface
    // raises onClickedCallback.
    _icon.item.selectionCallbacks.onClickedCallback += delegate(syvelinSelectionManager.SelectionData oData)
    {
      if (_onClickedCallback != null)
      {
        _onClickedCallback(this);
      }
    };
    _zHeight = v3ZeroZ.z;
  }

  /// <summary>This method is called when elements are getting destroyed.</summary>
  public void onDestroy()
  {
    _base.onDestroy();
  }

  void onScreenChanged(float w, float h)
  {
    update_presentation();
  }

  private void onLayerChanged(GameObject oObj, int previousLayer)
  {
    _icon.item.layer = oObj.layer;
  }

  private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
  {
    update_presentation();
  }

  private void onTransparencyChanged(float transparency)
  {
    _icon.item.transparency = transparency;
  }

  /// <summary>This method is called when the item state has changed.</summary>
  private void onGfxState(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)
  {

  }

  void update_presentation()
  {
    // The icon is a square whose side equals the button height, and iconWidth starts at that
    // height.
    float iconWidth = _base.item.size.y;
    _icon.item.size = new Vector3(_base.item.size.y, _base.item.size.y);
    _icon.item.transform.localPosition = new Vector3(0, 0, _zHeight);

    // With no image, the icon is made invisible, the text is centred, and iconWidth drops to 0 so
    // no width is reserved for it.
    if (_icon.image == null)
    {
      _icon.imageColor = new Color(0, 0, 0, 0);
      _base.text.offset = new Vector3(0, 0);
      _base.text.anchor = TextAnchor.MiddleCenter;
      iconWidth = 0;
    }
    else
    {
      _base.text.offset = new Vector3(_icon.item.size.x, 0);
      _base.text.anchor = TextAnchor.MiddleLeft;
    }
    // Refreshes the text before its textBounds are read below, so the widths use the current text.
    _base.text.Update();

    //If the text is empty centralice the icon in the middle
    if(_base.text.text == string.Empty)
    {
      // Width is the height plus the text width, but at least minWidth, and then the icon is
      // centred. Example: height 0.1, text width 0, minWidth 0.5 gives width 0.5 and icon x = (0.5
      // - 0.1) / 2 = 0.2.
      if (_base.item.size.y + _base.text.textBounds.size.x < _minWidth)
      {
        _base.item.size = new Vector3(_minWidth,_base.item.size.y);
      }
      else
      {
        _base.item.size = new Vector3(_base.item.size.y + _base.text.textBounds.size.x, _base.item.size.y);
      }
      _icon.item.transform.localPosition = new Vector3((_base.item.size.x - _icon.item.size.x) / 2, _icon.item.transform.localPosition.y, _icon.item.transform.localPosition.z);
    }
    else if (iconWidth + _base.text.textBounds.size.x + 0.05f < _minWidth)
    {
      // Needed width is icon + text + 0.05 margin. Example: icon 0.1, text 0.3 needs 0.45; with
      // minWidth 0.5 this branch sets 0.5, and with minWidth 0.4 the else branch sets 0.45.
      _base.item.size = new Vector3(_minWidth, _base.item.size.y);
    }
    else
    {
      _base.item.size = new Vector3(iconWidth + _base.text.textBounds.size.x + 0.05f, _base.item.size.y);
    }

    //Set the border
    float pixelXValue = gui3ds.mainCamera.pixelSize.x * 1;
    float pixelYValue = gui3ds.mainCamera.pixelSize.x * 2;

    // Shrinks the background mesh by a border of a few camera pixels. Example: width 0.5 and
    // pixelSize.x 0.005 gives scale x = 1 - 0.005 / 0.5 = 0.99.
    float newWidth = 1 - pixelXValue / _base.item.size.x;
    float newHeight = 1 - pixelYValue / _base.item.size.y;
    _base.item.mesh.scale = new Vector3(newWidth, newHeight);
    _base.item.mesh.Update();
  }
}
