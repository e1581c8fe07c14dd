/*
 * Builds a remote-control panel on a base button background. A horizontal list of source buttons
 * sits at the top, a navigator fills the middle, and a horizontal list of option buttons sits at
 * the bottom, with an optional numeric-pad toggle at the left of the bottom list. onAwake must run
 * first to create the lists and the navigator. Each SetUpListChildren call then adds one source
 * and stores its option names and its numeric-pad flag under the next index. Clicking a source
 * rebuilds the bottom list through SwitchDownList and records selectedButton. Option clicks raise
 * onDownElementClick and pad numbers raise onNumberCallback, both carrying that source index.
 * update_presentation derives every child's size and position from the base item's size.
 */
using syvelin.Unity.Gui;
using UnityEngine;
using System.Collections.Generic;
using gui3ds = syvelin.Unity.Gui.System;

public class syvelinGui3dEveRemoteControlProController : syvelinIGui3dBaseController, syvelinIGui3dEveRemoteControlProController
{
  private syvelinIGui3dListProController _upList;
  private syvelinIGui3dListProController _downList;
  private syvelinIGui3dEveRemoteNavigatorProController _remoteController;
  private syvelinIGui3dImageProController numericPadButton;
  private syvelinIGui3dNumericPadProController _numericPad;
  /// <summary>
  /// Index of the last clicked source. It starts at 0, so option clicks before any source click
  /// report source 0.
  /// </summary>
  private int selectedButton;
  /// <summary>
  /// Whether the numeric pad is currently shown instead of the navigator. Each source click resets
  /// it to false.
  /// </summary>
  private bool _numericPadIsOnScreen;
  private syvelinGui3dEveRemoteControlProEvent _onDownElementClick;
  private syvelinGui3dEveRemoteControlNumericPadProEvent _onNumberCallback;
  private float _zHeight;
  private syvelinGui3dButtonProController _base = new syvelinGui3dButtonProController();
  /// <summary>
  /// Maps a source index to its option names. Keys are 0, 1, 2… in the order SetUpListChildren was
  /// called.
  /// </summary>
  private Dictionary<int, List<string>> data = new Dictionary<int, List<string>>(0);
  /// <summary>
  /// Numeric-pad flag per source, indexed by the same source index as the data keys.
  /// </summary>
  private List<bool> numericPadData = new List<bool>();

  /// <summary>
  /// This is a button controller for the composition button system.
  /// </summary>
  public syvelinGui3dEveRemoteControlProController()
  {
  }

  public syvelinGui3dEveRemoteControlProEvent onDownElementClick
  {
    get { return _onDownElementClick; }
    set { _onDownElementClick = value; }
  }

  public syvelinGui3dEveRemoteControlNumericPadProEvent onNumberCallback
  {
    get { return _onNumberCallback; }
    set { _onNumberCallback = value; }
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
    item.onScreenChangedCallback += onScreenChanged;
    item.onLayerChangedCallback += onLayerChanged;
    item.onSizeChangedCallback += onSizeChanged;
    item.onTransparencyCallback += onTransparencyChanged;

    _base.text.text = string.Empty;
    _base.item.mesh.texture = gui3ds.skin.eveBackgroundTexture;
    _base.item.mesh.color = gui3ds.skin.eveBackgroundColorA;

    text.Update();
    
    Vector3 v3ZeroZ = Vector3.zero;
    // Depth just in front of the base, stored in _zHeight and added to the base depth by the
    // zHeight getter.
    v3ZeroZ.z = _base.zHeight - 0.001f;

    _upList = gui3ds.CreateList();
    _upList.item.name = "_upList";
    _upList.item.transform.parent = _base.item.transform;
    _upList.item.mesh.texture = null;
    _upList.item.mesh.color = Color.black;
    _upList.horizontal = true;
    _upList.outline = false;
    _upList.scrollBar.item.isActive = true;

    _downList = gui3ds.CreateList();
    _downList.item.name = "_downList";
    _downList.item.transform.parent = _base.item.transform;
    _downList.item.mesh.texture = null;
    _downList.item.mesh.color = Color.black;
    _downList.horizontal = true;
    _downList.outline = false;
    _downList.scrollBar.item.isActive = true;

    // Navigator commands are only written to the Unity log here; no event is raised to callers of
    // this controller.
    _remoteController = msTest.create_remoteNavigator();
    _remoteController.item.transform.parent = _base.item.transform;
    _remoteController.item.name = "_remoteController";
    _remoteController.onCommandCallback += delegate(syvelinIGui3dEveRemoteNavigatorProController sender, msNavigatorCommand command)
    {
      Debug.Log(command);
    };

    // Stays 0 until this point, so zHeight equals the base depth alone before onAwake.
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
    _upList.item.layer = _downList.item.layer = _remoteController.item.layer = _base.item.layer = oObj.layer;
  }

  private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
  {
    update_presentation();
  }

  private void onTransparencyChanged(float transparency)
  {
    _upList.item.transparency = _downList.item.transparency = _remoteController.item.transparency = _base.item.transparency = transparency;
  }

  /// <summary>This method is called when the item state has changed.</summary>
  private void onGfxState(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)
  {
  }

  void update_presentation()
  {
    // Tiles the background texture once per row of height. Example: a height of three rows gives
    // textureSize (1, 3).
    _base.item.mesh.textureSize = new Vector2(1, _base.item.size.y / msUtility.CalculateHeightRow(0));
    _base.text.containerSize = _base.item.size;
    _base.text.Update();

    // The top list spans the full width and one row of height at y 0. Because the widths match,
    // its x offset is 0.
    _upList.item.size = new Vector3(_base.item.size.x, msUtility.CalculateHeightRow(0));
    _upList.item.transform.localPosition = new Vector3((_base.item.size.x - _upList.item.size.x) / 2, 0, _base.item.transform.localPosition.z - 0.001f);

    _downList.item.size = new Vector3(_base.item.size.x, msUtility.CalculateHeightRow(0));
    // The bottom list sits at y = -(height - row). Example: height 1.0 and row 0.2 place it at y
    // -0.8.
    _downList.item.transform.localPosition = new Vector3((_base.item.size.x - _downList.item.size.x) / 2, -(_base.item.size.y - _downList.item.size.y), _base.item.transform.localPosition.z - 0.001f);

    // The navigator takes the height left between the lists and sits below the top list. Example:
    // 1.0 - 0.2 - 0.2 = 0.6, at y -0.2.
    _remoteController.item.size = new Vector3(_base.item.size.x, _base.item.size.y - _upList.item.size.y - _downList.item.size.y);
    _remoteController.item.transform.localPosition = new Vector3((_base.item.size.x - _remoteController.item.size.x) / 2, _upList.item.transform.localPosition.y - _upList.item.size.y, _base.item.transform.localPosition.z - 0.001f);

    // The pad button takes a fifth of the bottom list's width minus one pixel, and the list
    // shrinks and shifts right to make room. Example: width 1.0 and pixel 0.002 give a button
    // 0.198 wide, a list 0.804 wide, and a list x of 0.2.
    if (numericPadButton != null)
    {
      numericPadButton.item.size = new Vector3(_downList.item.size.x / 5 - gui3ds.mainCamera.pixelSize.x, _downList.item.size.y);
      numericPadButton.item.transform.localPosition = new Vector3(0, -(_base.item.size.y - numericPadButton.item.size.y), _downList.item.transform.localPosition.x - 0.007f);

      _downList.item.size = new Vector3(_downList.item.size.x - numericPadButton.item.size.x + gui3ds.mainCamera.pixelSize.x, _downList.item.size.y);
      _downList.item.transform.localPosition = new Vector3(_downList.item.transform.localPosition.x + numericPadButton.item.size.x + gui3ds.mainCamera.pixelSize.x, _downList.item.transform.localPosition.y, _downList.item.transform.localPosition.z);
    }

    // Every child comes from createListComponent, so the cast holds. minWidth is the list width
    // divided by the child count, capped at five, so beyond five children the buttons together
    // exceed the list width.
    foreach (syvelinIGui3dBaseController syvelinItem in _upList.children)
    {
      if (_upList.children.Count > 5)
      {
        (syvelinItem as syvelinIGui3dEveRemoteControlButtonProController).minWidth = _upList.item.size.x / 5;
      }
      else
      {
        (syvelinItem as syvelinIGui3dEveRemoteControlButtonProController).minWidth = _upList.item.size.x / _upList.children.Count;
      }
      syvelinItem.Update();
    }
    foreach (syvelinIGui3dBaseController syvelinItem in _downList.children)
    {
      if (_downList.children.Count > 5)
      {
        (syvelinItem as syvelinIGui3dEveRemoteControlButtonProController).minWidth = _downList.item.size.x / 5;
      }
      else
      {
        (syvelinItem as syvelinIGui3dEveRemoteControlButtonProController).minWidth = _downList.item.size.x / _downList.children.Count;
      }
      syvelinItem.Update();
    }
    // Reordering runs only after every child's minWidth and Update have been applied, so the new
    // widths are used.
    _upList.Reorder(true);
    _downList.Reorder(true);

    _upList.Update();
    _downList.Update();

    // The pad, once created, always mirrors the navigator's size and position, since it replaces
    // it on screen.
    if (_numericPad != null)
    {
      _numericPad.item.size = _remoteController.item.size;
      _numericPad.item.transform.localPosition = _remoteController.item.transform.localPosition;
    }
  }

  /// <summary>
  /// optionIcon and optionIconColor are indexed by option position, so they must be at least as
  /// long as optionsName. The click handler captures these arrays and reuses them each time this
  /// source is selected.
  /// </summary>
  public void SetUpListChildren(string sourceName, Texture2D sourceIcon, Color32 sourceIconColor, string[] optionsName, Texture2D[] optionIcon, Color32[] optionIconColor, bool numericPad)
  {
    List<string> tempList = new List<string>(optionsName.Length);
    foreach (string option in optionsName)
    {
      tempList.Add(option);
    }
    // Using the current count as the key keeps the keys consecutive and aligned with the
    // numericPadData indices.
    data.Add(data.Count, tempList);
    numericPadData.Add(numericPad);
    // The new button's ID, and its object name, is its source index; its label is sourceName.
    syvelinIGui3dEveRemoteControlButtonProController item = createListComponent(sourceIcon, sourceIconColor, (data.Count - 1).ToString(), data.Count - 1, sourceName);
    item.onClickedCallback += delegate(syvelinIGui3dEveRemoteControlButtonProController sender)
    {
      // Resetting the flag makes the next pad-button click show the pad, because SwitchDownList
      // hides any visible pad.
      _numericPadIsOnScreen = false;
      SwitchDownList(sender.ID, optionIcon, optionIconColor, optionsName);
      selectedButton = sender.ID;
    };
    _upList.AddItem(item);
    // Only the first source fills the bottom list and creates the pad button. Later sources appear
    // only after their button is clicked.
    if (data.Count - 1 == 0)
    {
      if (numericPad)
      {
        numericPadButton = gui3ds.CreateImage();
        numericPadButton.letterBox = true;
        numericPadButton.image = gui3ds.skin.eveNumericPadTexture;
        numericPadButton.item.transform.parent = _base.item.transform;
        numericPadButton.item.name = "numericPad";
        numericPadButton.text.text = string.Empty;
        numericPadButton.text.anchor = TextAnchor.MiddleCenter;
        numericPadButton.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        numericPadButton.text.Update();
        numericPadButton.item.mesh.texture = gui3ds.skin.eveBackgroundTexture;
        numericPadButton.imageScale = new Vector3(0.7f, 0.7f);
        numericPadButton.item.mesh.color = gui3ds.skin.eveBackgroundColorB;
        numericPadButton.item.selectionCallbacks.onClickedCallback += delegate(syvelinSelectionManager.SelectionData oData)
        {
          createNumericPad();
        };
      }
      // Each option button's ID is its position i, which onDownElementClick reports alongside
      // selectedButton.
      for (int i = 0; i < optionsName.Length; i++)
      {
        syvelinIGui3dEveRemoteControlButtonProController optionItem = createListComponent(optionIcon[i], optionIconColor[i], i.ToString(), i, optionsName[i]);
        _downList.AddItem(optionItem);
        optionItem.onClickedCallback += delegate(syvelinIGui3dEveRemoteControlButtonProController sender)
        {
          if (_onDownElementClick != null)
          {
            _onDownElementClick(this, selectedButton, sender.ID);
          }
        };
      }
    }
    // Lays out the new source button and, on the first call, the pad button and options.
    update_presentation();
  }

  /// <summary>
  /// id must be a valid index into numericPadData, or the list indexer throws; IDs set in
  /// SetUpListChildren always are.
  /// </summary>
  void SwitchDownList(int id, Texture2D[] optionIcon, Color32[] optionIconColor, string[] optionName)
  {
    if(numericPadButton != null)
    {
      // The pad button is destroyed and rebuilt on every switch, so it exists only for sources
      // whose flag is set.
      Object.Destroy(numericPadButton.item.gameObject);
      numericPadButton = null;
    }
    // The pad is only deactivated, not destroyed, so createNumericPad later reuses it and the
    // navigator is shown again.
    if (_numericPad != null)
    {
      _remoteController.item.isActive = true;
      _numericPad.item.isActive = false;
    }
    if (numericPadData[id])
    {
      numericPadButton = gui3ds.CreateImage();
      numericPadButton.letterBox = true;
      numericPadButton.item.transform.parent = _base.item.transform;
      numericPadButton.item.name = "numericPad";
      numericPadButton.text.text = string.Empty;
      numericPadButton.text.anchor = TextAnchor.MiddleCenter;
      numericPadButton.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
      numericPadButton.text.Update();
      numericPadButton.item.mesh.texture = gui3ds.skin.eveBackgroundTexture;
      numericPadButton.image = gui3ds.skin.eveNumericPadTexture;
      numericPadButton.item.mesh.color = gui3ds.skin.eveBackgroundColorB;
      numericPadButton.imageScale = new Vector3(0.7f, 0.7f);
      numericPadButton.Update();
      numericPadButton.item.selectionCallbacks.onClickedCallback += delegate(syvelinSelectionManager.SelectionData oData)
      {
        createNumericPad();
      };
    }
    List<string> options = new List<string>();
    // The stored options were copied from the same optionName array, so the option count matches
    // the arrays indexed below.
    if (data.TryGetValue(id, out options))
    {
      _downList.RemoveAllItems(true);
      for (int i = 0; i < options.Count; i++)
      {
        syvelinIGui3dEveRemoteControlButtonProController item = createListComponent(optionIcon[i], optionIconColor[i], i.ToString(), i, optionName[i]);
        _downList.AddItem(item);
        item.onClickedCallback += delegate(syvelinIGui3dEveRemoteControlButtonProController sender)
        {
          if (_onDownElementClick != null)
          {
            _onDownElementClick(this, selectedButton, sender.ID);
          }
        };
      }
    }
    // Children are placed side by side at i times a share of the base width. Example: base width
    // 1.0 with 3 children gives widths of 0.333 at x 0, 0.333 and 0.667. update_presentation then
    // reapplies the widths and reorders.
    if (_downList.children.Count > 5)
    {
      for (int i = 0; i < _downList.children.Count; i++)
      {
        _downList.children[i].item.size = new Vector3(_downList.item.size.x / 5, _downList.item.size.y);
        _downList.children[i].item.transform.localPosition = new Vector3(i * _base.item.size.x / 5, 0, _downList.children[i].item.transform.localPosition.z);
      }
    }
    else
    {
      for (int i = 0; i < _downList.children.Count; i++)
      {
        _downList.children[i].item.size = new Vector3(_base.item.size.x / _downList.children.Count, _downList.item.size.y);
        _downList.children[i].item.transform.localPosition = new Vector3(i * _base.item.size.x / _downList.children.Count, 0, _downList.children[i].item.transform.localPosition.z);
      }
    }
    update_presentation();
  }

  /// <summary>
  /// Creates the pad the first time it is needed, then toggles between the pad and the navigator.
  /// It relies on numericPadButton existing, which holds because only that button's click calls it.
  /// </summary>
  void createNumericPad()
  {
    if (_numericPad == null)
    {
      _numericPad = gui3ds.CreateNumbericPad();
      _numericPad.item.transform.parent = _base.item.transform;
      _numericPad.item.size = _remoteController.item.size;
      _numericPad.item.transform.localPosition = _remoteController.item.transform.localPosition;
      _numericPad.item.mesh.color = new Color(0, 0, 0, 0);
      _numericPad.item.mesh.texture = null;
      _numericPad.onNumberCallback = delegate(syvelinIGui3dNumericPadProController sender)
      {
        if (_onNumberCallback != null)
        {
          // Pad numbers are reported together with the currently selected source index.
          _onNumberCallback(this, selectedButton, sender.lastNumber);
        }
      };
      foreach (syvelinIGui3dButtonProController item in _numericPad.numbers)
      {
        item.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
        item.text.Update();
        item.onGfxStateCallback += delegate(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)
        {
          // Only the DEFAULT state is handled, which restores the preset texture on a number
          // button.
          switch (eState)
          {
            case syvelinGui3dButtonProController.EGfxState.DEFAULT:
              {
                sender.item.mesh.texture = gui3ds.skin.evePresetTexture;
                break;
              }
          }
        };
      }
      _remoteController.item.isActive = false;
    }
    // On first creation the flag is false, so the pad is shown and the toggle button switches to
    // the navigator icon.
    if (!_numericPadIsOnScreen)
    {
      numericPadButton.image = gui3ds.skin.eveNavigatorIconTexture;
      _numericPad.item.isActive = true;
      _remoteController.item.isActive = false;
      _numericPadIsOnScreen = true;
    }
    else
    {
      numericPadButton.image = gui3ds.skin.eveNumericPadTexture;
      _numericPad.item.isActive = false;
      _remoteController.item.isActive = true;
      _numericPadIsOnScreen = false;
    }
    numericPadButton.Update();
  }
  /// <summary>
  /// Builds one list button. Its object name is the index string, its ID is the index, and its font
  /// size is 0.3 of a row's height.
  /// </summary>
  syvelinIGui3dEveRemoteControlButtonProController createListComponent(Texture2D icon, Color32 iconColor, string name, int id, string text)
  {
    syvelinIGui3dEveRemoteControlButtonProController item = msTest.create_remoteControlButton();
    item.item.name = name;
    item.ID = id;
    item.text.text = text;
    item.text.anchor = TextAnchor.MiddleCenter;
    item.text.fontSize = msUtility.CalculateHeightRow(0) * 0.3f;
    item.text.Update();
    item.item.mesh.color = gui3ds.skin.eveBackgroundColorB;
    item.icon.image = icon;
    item.icon.imageColor = iconColor;
    item.icon.letterBox = true;
    return item;
  }

  public void setCommandTime(float value, msNavigatorCommand command)
  {
    if(_remoteController != null)
      _remoteController.setCommandTime(value, command);
  }
  /// <summary>
  /// Returns -2 when the navigator does not exist yet, which is the case before onAwake runs.
  /// </summary>
  public float getCommandTime(msNavigatorCommand command)
  {
    if (_remoteController != null)
      return _remoteController.getCommandTime(command);
    return -2;
  }
  /// <summary>
  /// Like setCommandTime, this is silently ignored before onAwake has created the navigator.
  /// </summary>
  public void setFunctionButton(Texture2D texture, Color32 color, msNavigatorCommand command)
  {
    if (_remoteController != null)
      _remoteController.setFunctionButton(texture, color, command);
  }
}
