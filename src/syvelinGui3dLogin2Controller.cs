/*
 * Builds and runs a 3D login panel. onAwake creates a base item with a text child, a title bar
 * with left, center and right buttons, a vertically scrolling list of login rows, and one shared
 * item view that starts inactive. Rows enter through AddLogin, or through the right button in
 * Normal mode. They leave through RemoveLogin, or through the right button in Edit mode, and each
 * removal fires the remove callback before the row's GameObject is destroyed. Closing the view
 * with the left button reports an add or a change to the host. Screen and size changes re-lay out
 * every child through update_presentation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class syvelinGui3dLogin2Controller : syvelinIGui3dBaseController, syvelinIGui3dLogin2Controller
{
    #region Variables

    /// <summary>
    /// Depth given to the info popup in show_app_info; it stays 0 until the end of onAwake sets it
    /// to -2.
    /// </summary>
    private float _zHeight = 0;

    private syvelinGui3dItem _baseItem = null;

    private syvelinGui3dMeshText _textItem = null;

    private syvelinGui3dList _loginList = null;

    private syvelinGui3dLogin2ItemView _loginItemView = null;

    /// <summary>
    /// Row whose login was last started through onStartLoginItem; onWillbeDeactived resets its
    /// slide text to its stored name.
    /// </summary>
    private syvelinIGui3dLogin2ItemController _currentLogin = null;

    /// <summary>
    /// Row that was current before the latest onStartLoginItem call; null after the first start.
    /// </summary>
    private syvelinIGui3dLogin2ItemController _previousLogin = null;

    private syvelinIGui3dLogin2ItemController _autoConncetLogin = null;

    /// <summary>
    /// Row just created by the right button in Normal mode. It is cleared when the left button
    /// confirms it, so that confirmation is reported as an add rather than a change.
    /// </summary>
    private syvelinIGui3dLogin2ItemController _newLogin = null;

    private syvelinGui3dBar _titleBar = null;

    /// <summary>
    /// Stored by SetTitleBarMode; the right button's click handler and press tint both read it.
    /// </summary>
    private ELogin2TitelBarMode _eTitleBarMode = ELogin2TitelBarMode.Normal;

    private syvelinLogin2OnCallback _onAddCallback = null;

    private syvelinLogin2OnCallback _onRemoveCallback = null;

    private syvelinLogin2OnChangedCallback _onChangedCallback = null;

    private syvelinLogin2OnCallback _onFavoriteCallback = null;

    private syvelinLogin2OnCallback _onStartLoginCallback = null;

    private syvelinLogin2OnCallback _onStopLoginCallback = null;

    #endregion
    #region Properties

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
        get { return _zHeight; }
    }

    /// <summary>
    /// The single view reused for every row; it exists only once onAwake has run.
    /// </summary>
    public syvelinIGui3dLogin2ItemViewController sharedItemView
    {
        get { return _loginItemView.syvelinController; }
    }

    public syvelinIGui3dLogin2ItemController currentLogin
    {
        get { return _currentLogin; }
    }

    public syvelinIGui3dLogin2ItemController previousLogin
    {
        get { return _previousLogin; }
    }

    public syvelinIGui3dBarController titleBar
    {
        get { return _titleBar.syvelinController; }
    }
    #endregion

    /// <summary>
    /// Stores the mode and restyles the bar. Normal hides the left button and puts the "add" icon
    /// on the right button. Back and Edit show the left button, with "arrow_up" or "delete" on the
    /// right. Any other value only changes the stored mode.
    /// </summary>
    public void SetTitleBarMode(ELogin2TitelBarMode eMode)
    {
        this._eTitleBarMode = eMode;
        switch (this._eTitleBarMode)
        {
            case ELogin2TitelBarMode.Normal:
                {
                    _titleBar.syvelinController.left.item.isActive = false;
                    // The icon rect's x and y become the texture size, and its z and w the texture
                    // offset.
                    Vector4 vRightIconSize = syvelinGui3dSystem.skin.icons.Get("add");
                    _titleBar.syvelinController.right.item.mesh.textureSize = new Vector3(vRightIconSize.x, vRightIconSize.y);
                    _titleBar.syvelinController.right.item.mesh.textureOffset = new Vector3(vRightIconSize.z, vRightIconSize.w);
                }
                break;
            case ELogin2TitelBarMode.Back:
                {
                    _titleBar.syvelinController.left.item.isActive = true;
                    Vector4 vRightIconSize = syvelinGui3dSystem.skin.icons.Get("arrow_up");
                    _titleBar.syvelinController.right.item.mesh.textureSize = new Vector3(vRightIconSize.x, vRightIconSize.y);
                    _titleBar.syvelinController.right.item.mesh.textureOffset = new Vector3(vRightIconSize.z, vRightIconSize.w);
                }
                break;
            case ELogin2TitelBarMode.Edit:
                {
                    _titleBar.syvelinController.left.item.isActive = true;
                    Vector4 vRightIconSize = syvelinGui3dSystem.skin.icons.Get("delete");
                    _titleBar.syvelinController.right.item.mesh.textureSize = new Vector3(vRightIconSize.x, vRightIconSize.y);
                    _titleBar.syvelinController.right.item.mesh.textureOffset = new Vector3(vRightIconSize.z, vRightIconSize.w);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only forwards the row to the favorite callback; no state in this class changes.
    /// </summary>
    public void SetLoginFavorite(syvelinIGui3dLogin2ItemController oItem)
    {
        if (this._onFavoriteCallback != null)
            _onFavoriteCallback(this, oItem);
    }

    /// <summary>
    /// With a null or empty name, a new properties object built from the given one is named "New
    /// Account"; otherwise the given object itself is used and renamed in place by the duplicate
    /// check.
    /// </summary>
    public syvelinIGui3dLogin2ItemController AddLogin(syvelinLogin2ItemProperties itemProperties)
    {
        syvelinLogin2ItemProperties defaultProperties = itemProperties;
        if (string.IsNullOrEmpty(itemProperties.name))
        {
            defaultProperties = new syvelinLogin2ItemProperties(itemProperties);
            defaultProperties.name = "New Account";
        }

        // A null item makes every existing row count as a clash, so with rows "A" and "A*" already
        // present a new "A" becomes "A**".
        defaultProperties.name = this.ensure_no_duplicate_name(null, defaultProperties.name);
        syvelinIGui3dLogin2Item childItem = syvelinGui3dSystem.Create3dLogin2Item();
        syvelinIGui3dLogin2ItemController childController = childItem.syvelinController;
        // Rows take the panel's full width and a fixed height of 0.4.
        childController.item.size = new Vector3(this._baseItem.size.x, 0.4f, 0f);

        childController.editItem.item.mesh.scale = new Vector3(1f, 0.95f, 0f);

        {
            syvelinIGui3dMesh childItemMesh = childController.slideItem.item.mesh;
            childItemMesh.scale = new Vector3(1f, 0.95f, 0f);
        }

        childController.slideItem.item.mesh.Update();
        childController.editItem.item.mesh.Update();
        childController.item.mesh.Update();

        childController.properties = defaultProperties;
        childController.loginItem = this;
        // Starting this row's login goes through onStartLoginItem, which keeps current and
        // previous up to date.
        childController.onLoginCallback += this.onStartLoginItem;

        // Count minus one and then plus one equals the child count, so the row lands one
        // row-height below the last one. With 3 children it is placed at y = -1.2.
        int count = this._loginList.syvelinIGui3dListController.children.Count - 1;
        count++;
        this._loginList.syvelinIGui3dListController.AddGui3dItem(childController, new Vector3(0, -childController.item.size.y * count, 0), new Vector3(childController.item.size.x, childController.item.size.y, childController.item.size.z));
        this._loginList.syvelinIGui3dListController.ForceUpdate();
        return childController;
    }

    /// <summary>
    /// Removes the first row whose name matches exactly (ordinal, case-sensitive), skipping
    /// children that are not login rows. Returns false and changes nothing when no row matches.
    /// </summary>
    public bool RemoveLogin(string name)
    {
        List<syvelinIGui3dBaseController> oList = this._loginList.syvelinIGui3dListController.children;
        syvelinIGui3dLogin2ItemController oLoginToRemove = null;
        for (int i = 0; i < oList.Count; ++i)
        {
            oLoginToRemove = oList[i] as syvelinIGui3dLogin2ItemController;
            if (oLoginToRemove != null && string.Equals(oLoginToRemove.properties.name, name))
                break;

            // Reset so that a loop ending without a match leaves null, not the last row examined.
            oLoginToRemove = null;
        }
        if (oLoginToRemove != null)
        {
            this._loginList.syvelinIGui3dListController.RemoveGui3dItem(oLoginToRemove);
            this._loginList.syvelinIGui3dListController.ForceUpdate();

            // The callback runs after the row has left the list but before its GameObject is
            // destroyed, so handlers can still read the row.
            if (_onRemoveCallback != null)
                _onRemoveCallback(this, oLoginToRemove);
            GameObject.Destroy(oLoginToRemove.item.gameObject);
        }

        return (oLoginToRemove != null);
    }

    #region Properties

    /// <summary>
    /// Each setter replaces the stored delegate. Null switches a callback off, because every call
    /// site checks for null first.
    /// </summary>
    public syvelinLogin2OnCallback onAddCallback
    {
        get { return this._onAddCallback; }
        set { this._onAddCallback = value; }
    }

    public syvelinLogin2OnCallback onRemoveCallback
    {
        get { return this._onRemoveCallback; }
        set { this._onRemoveCallback = value; }
    }

    public syvelinLogin2OnChangedCallback onChangedCallback
    {
        get { return this._onChangedCallback; }
        set { this._onChangedCallback = value; }
    }

    public syvelinLogin2OnCallback onFavoriteCallback
    {
        get { return this._onFavoriteCallback; }
        set { this._onFavoriteCallback = value; }
    }

    public syvelinLogin2OnCallback onStartLoginCallback
    {
        get { return this._onStartLoginCallback; }
        set { this._onStartLoginCallback = value; }
    }

    public syvelinLogin2OnCallback onStopLoginCallback
    {
        get { return this._onStopLoginCallback; }
        set { this._onStopLoginCallback = value; }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Only re-lays out the list; sizes are recomputed by update_presentation.
    /// </summary>
    public void Update()
    {
        this._loginList.syvelinIGui3dListController.ForceUpdate();
    }

    /// <summary>
    /// Creates every child and parents it to oObj. The base item is set up first because its size,
    /// layer and activation callbacks drive the rest. The text and list sit at z -0.01, the title
    /// bar at -0.2 and the shared view at -1.
    /// </summary>
    public void onAwake(GameObject oObj)
    {
        Vector3 vDefaultLocalPosition = new Vector3(0, 0, -0.01f);

        this._baseItem = new syvelinGui3dItem();
        // Init receives whatever BoxCollider oObj carries; GetComponent yields null if it has
        // none.
        this._baseItem.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
        this._baseItem.onScreenChangedCallback += this.onScreenChanged;
        this._baseItem.onLayerChangedCallback += this.onLayerChanged;
        this._baseItem.onSizeChangedCallback += this.onSizeChanged;
        this._baseItem.onActiveCallback += this.onActive;
        this._baseItem.onWillbeDeactivatedCallback += this.onWillbeDeactived;
        this._baseItem.mesh.isTrasparent = true;
        this._baseItem.mesh.color = syvelinGui3dSystem.backgroundColorWidget;
        this._baseItem.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
        this._baseItem.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;
        this._baseItem.mesh.Update();

        this._textItem = new syvelinGui3dMeshText();
        this._textItem.Init();
        this._textItem.gameObject.name = "_txtItem";
        this._textItem.text = string.Empty;
        this._textItem.fontSize = syvelinGui3dSystem.fontSize;
        this._textItem.anchor = TextAnchor.UpperCenter;
        this._textItem.color = syvelinGui3dSystem.fontColor;
        this._textItem.gameObject.transform.parent = oObj.transform;
        this._textItem.gameObject.transform.localPosition = vDefaultLocalPosition;

        this._titleBar = syvelinGui3dSystem.Create3dBar();
        this._titleBar.name = "_titleBar";
        this._titleBar.syvelinController.text.Update();
        this._titleBar.gameObject.transform.parent = oObj.transform;
        this._titleBar.gameObject.transform.localPosition = new Vector3(0, 0, -0.2f);
        {
            syvelinIGui3dBarController oController = this._titleBar.syvelinController;
            // Each button gets the icon atlas and its selected variant, then its own icon's size
            // and offset.
            Vector4 vIconSize = Vector4.zero;

            // create left item
            oController.left.item.mesh.color = Color.white;
            oController.left.texture = syvelinGui3dSystem.skin.icons.texture;
            oController.left.textureSelected = syvelinGui3dSystem.skin.iconsSelected.texture;
            // Left button starts hidden, matching the initial Normal mode.
            oController.left.item.isActive = false;
            oController.left.selected = false;
            oController.left.Update();

            vIconSize = syvelinGui3dSystem.skin.icons.Get("arrow_left");
            oController.left.item.mesh.textureSize = new Vector3(vIconSize.x, vIconSize.y);
            oController.left.item.mesh.textureOffset = new Vector3(vIconSize.z, vIconSize.w);

            oController.left.onClickedCallback += onTitleBarLeftClicked;
            // Pressing tints the button and marks it selected; releasing restores white and clears
            // the selection.
            oController.left.onDownCallback += (oBtn) =>
                    {
                        oBtn.item.mesh.color = syvelinGui3dSystem.skin.selectionColor;
                        oBtn.selected = true;
                        oBtn.Update();
                    };
            oController.left.onUpCallback += (oBtn) =>
                    {
                        oBtn.item.mesh.color = Color.white;
                        oBtn.selected = false;
                        oBtn.Update();
                    };

            // create center item
            oController.center.item.mesh.color = Color.white;
            oController.center.texture = syvelinGui3dSystem.skin.icons.texture;
            oController.center.textureSelected = syvelinGui3dSystem.skin.iconsSelected.texture;

            vIconSize = syvelinGui3dSystem.skin.icons.Get("logo");
            oController.center.item.mesh.textureSize = new Vector3(vIconSize.x, vIconSize.y);
            oController.center.item.mesh.textureOffset = new Vector3(vIconSize.z, vIconSize.w);

            oController.center.selected = true;
            oController.center.item.selectionCallbacks.lostClickIfDragged = true;
            // Center click opens the info popup.
            oController.center.onClickedCallback += (oBtn) =>
                    {
                        show_app_info();
                    };
            oController.center.onDownCallback += (oBtn) =>
                    {
                        oBtn.item.mesh.color = syvelinGui3dSystem.skin.selectionColor;
                    };
            oController.center.onUpCallback += (oBtn) =>
                    {
                        oBtn.item.mesh.color = Color.white;
                    };

            oController.center.Update();

            // create right item
            oController.right.item.mesh.color = Color.white;
            oController.right.texture = syvelinGui3dSystem.skin.icons.texture;
            oController.right.textureSelected = syvelinGui3dSystem.skin.iconsSelected.texture;

            vIconSize = syvelinGui3dSystem.skin.icons.Get("add");
            oController.right.item.mesh.textureSize = new Vector3(vIconSize.x, vIconSize.y);
            oController.right.item.mesh.textureOffset = new Vector3(vIconSize.z, vIconSize.w);
            oController.right.selected = false;
            oController.right.Update();

            oController.right.onClickedCallback += onTitleBarRightClicked;
            oController.right.onDownCallback += (oBtn) =>
                    {
                        // In Edit mode the press tint is red; otherwise it is the skin's selection
                        // color.
                        oBtn.item.mesh.color = (this._eTitleBarMode != ELogin2TitelBarMode.Edit) ? syvelinGui3dSystem.skin.selectionColor : Color.red;
                        oBtn.selected = true;
                        oBtn.Update();
                    };
            oController.right.onUpCallback += (oBtn) =>
                    {
                        oBtn.item.mesh.color = Color.white;
                        oBtn.selected = false;
                        oBtn.Update();
                    };
        }

        this._loginList = syvelinGui3dSystem.Create3dList(false);
        this._loginList.syvelinController.outline = false;
        this._loginList.name = "_loginList";
        this._loginList.syvelinIGui3dListController.scrollVertical = true;
        this._loginList.syvelinIGui3dListController.cursorEnabled = false;
        this._loginList.syvelinIGui3dItem.mesh.color = syvelinGui3dSystem.skin.itemBackgroundColor;
        this._loginList.syvelinIGui3dItem.mesh.Update();
        this._loginList.transform.parent = oObj.transform;
        this._loginList.transform.localPosition = vDefaultLocalPosition;

        // Changed only after the text and list have taken their positions, so only the shared view
        // gets z -1.
        vDefaultLocalPosition.z = -1f;

        // create shared item view
        this._loginItemView = syvelinGui3dSystem.Create3dLogin2ItemView();
        this._loginItemView.name = "_sharedLoginItemView";
        this._loginItemView.syvelinController.item.mesh.cornerResolution = syvelinGui3dSystem.cornerResolutionWidget;
        this._loginItemView.syvelinController.item.mesh.cornerRadius = syvelinGui3dSystem.cornerRadiusWidget;
        this._loginItemView.syvelinController.item.mesh.Update();
        this._loginItemView.transform.parent = oObj.transform;
        this._loginItemView.transform.localPosition = vDefaultLocalPosition;
        // The view stays inactive until the right button in Normal mode calls Show.
        this._loginItemView.syvelinController.item.isActive = false;

        this._zHeight = -2f;
    }

    public void onDestroy()
    {
        // Only the base item is terminated here.
        this._baseItem.Term();
    }
    #endregion

    #region Implementation

    private void onScreenChanged(float w, float h)
    {
        this.update_presentation();
    }

    /// <summary>
    /// Pushes the root object's new layer to the shared view, the list, the title bar and the text
    /// object.
    /// </summary>
    private void onLayerChanged(GameObject oObj, int previousLayer)
    {
        GameObject gTextItem = this._textItem.gameObject;
        int nLayer = oObj.layer;

        // set shared item view's layers
        this._loginItemView.syvelinController.item.layer = nLayer;

        // set login list's layers
        this._loginList.syvelinIGui3dItem.layer = nLayer;

        // set title bar's layers
        this._titleBar.syvelinController.item.layer = nLayer;

        gTextItem.layer = nLayer;
    }

    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        this.update_presentation();
    }

    private void onActive(syvelinIGui3dItem oObj)
    {
    }

    /// <summary>
    /// Restores the current row's slide text to its stored name before the panel deactivates.
    /// </summary>
    private void onWillbeDeactived(syvelinIGui3dItem oObj)
    {
        if (this._currentLogin != null)
        {
            this._currentLogin.slideItem.text.text = this._currentLogin.properties.name;
            this._currentLogin.slideItem.text.Update();
        }
    }

    /// <summary>
    /// Closes the shared view and reports the result. A copy of the row's properties is taken
    /// before Hide and before any renaming below. The change callback receives that copy as the
    /// earlier properties. If the copy's name is empty, only the add callback fires.
    /// </summary>
    private void onTitleBarLeftClicked(syvelinIGui3dButtonController oBtn)
    {
        syvelinIGui3dLogin2ItemController current = this._loginItemView.syvelinController.currentItem;
        if (current == null)
            return;

        syvelinLogin2ItemProperties oldProperties = new syvelinLogin2ItemProperties(current.properties);
        this._loginItemView.syvelinController.Hide();
        this.SetTitleBarMode(ELogin2TitelBarMode.Normal);

        if (string.IsNullOrEmpty(oldProperties.name))
        {
            if (this._onAddCallback != null)
                _onAddCallback(this, current);
        }
        else
        {
            syvelinLogin2ItemProperties newProperties = current.properties;
            // An emptied name falls back to the copied name.
            if (string.IsNullOrEmpty(newProperties.name))
                newProperties.name = oldProperties.name;

            // Passing current excludes the row itself, so keeping its own name adds no "*".
            newProperties.name = this.ensure_no_duplicate_name(current, newProperties.name);
            current.properties = newProperties;

            // A row freshly made by the right button counts as an add once; after that, edits
            // count as changes.
            if (current == this._newLogin)
            {
                this._newLogin = null;
                if (this._onAddCallback != null)
                    _onAddCallback(this, current);
            }
            else if (this._onChangedCallback != null)
                _onChangedCallback(this, current, oldProperties);
        }
    }

    /// <summary>
    /// Normal mode creates an unnamed row with the skin's background texture, which AddLogin names
    /// "New Account" or a starred variant, and opens it in the view. Back does nothing. Edit
    /// removes the row shown in the view and destroys it after the remove callback.
    /// </summary>
    private void onTitleBarRightClicked(syvelinIGui3dButtonController oBtn)
    {
        switch (this._eTitleBarMode)
        {
            case ELogin2TitelBarMode.Normal:
                {
                    syvelinLogin2ItemProperties properties = new syvelinLogin2ItemProperties();
                    properties.texture = syvelinGui3dSystem.skin.backgroundSceneTexture;
                    syvelinIGui3dLogin2ItemController newLogin = this.AddLogin(properties);
                    this._newLogin = newLogin;
                    this._loginItemView.syvelinController.Show(newLogin);
                }
                break;
            case ELogin2TitelBarMode.Back:
                break;
            case ELogin2TitelBarMode.Edit:
                {
                    syvelinIGui3dLogin2ItemController current = this._loginItemView.syvelinController.currentItem;
                    this._loginItemView.syvelinController.Hide();
                    this.SetTitleBarMode(ELogin2TitelBarMode.Normal);

                    this._loginList.syvelinIGui3dListController.RemoveGui3dItem(current);
                    this._loginList.syvelinIGui3dListController.ForceUpdate();

                    if (_onRemoveCallback != null)
                        _onRemoveCallback(this, current);
                    GameObject.Destroy(current.item.gameObject);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The stop callback always fires, with null on the first start, so its handlers must accept
    /// null. The start callback fires only for a non-null row.
    /// </summary>
    private void onStartLoginItem(syvelinIGui3dLogin2ItemController oItem)
    {
        this._previousLogin = this._currentLogin;
        if (this._onStopLoginCallback != null)
            _onStopLoginCallback(this, this._previousLogin);

        this._currentLogin = oItem;
        if (this._currentLogin != null)
        {
            if (this._onStartLoginCallback != null)
                _onStartLoginCallback(this, this._currentLogin);
        }
    }

    /// <summary>
    /// Appends one "*" per clash and rescans the list from the start. With rows "Main" and "Main*",
    /// asking for "Main" yields "Main**". item is compared by reference so that a row never clashes
    /// with itself.
    /// </summary>
    private string ensure_no_duplicate_name(syvelinIGui3dLogin2ItemController item, string name)
    {
        List<syvelinIGui3dBaseController> oList = this._loginList.syvelinIGui3dListController.children;
        for (int i = 0; i < oList.Count; ++i)
        {
            syvelinIGui3dLogin2ItemController child = oList[i] as syvelinIGui3dLogin2ItemController;
            if (child != null && string.Equals(child.properties.name, name) && item != child)
            {
                return this.ensure_no_duplicate_name(item, name + "*");
            }
        }

        return name;
    }

    /// <summary>
    /// Builds a non-interactive, transparent popup labelled with the version and centers it on
    /// screen. Its z is set to _zHeight. A modal region is placed under it, and the callback given
    /// to that region destroys the popup.
    /// </summary>
    private void show_app_info()
    {
        syvelinIGui3dButtonProController oInfo = syvelinGui3dSystem.Create3dButtonPro().syvelinController;
        oInfo.item.name = "info_view";
        oInfo.item.isInteractive = false;
        oInfo.item.mesh.isTrasparent = true;
        oInfo.label = "EVE Remote v." + eden_main.VERSION + "\n\nby jalrovex\n\nwww.jalrovex.example\n";
        // Forces the skin's text color on every graphic state change.
        oInfo.onGfxStateCallback += (sender, eState) =>
                {
                    sender.text.color = syvelinGui3dSystem.skin.textColor;
                };
        oInfo.item.AlignToScreen(syvelinAlignUtility.EMode.Center);
        oInfo.Update();
        oInfo.item.Show(true, true, 0f, true);
        Vector3 v = oInfo.item.transform.position;
        v.z = this._zHeight;
        oInfo.item.transform.position = v;
        syvelinGui3dSystem.ShowModalRegionUnder(oInfo.item, true, false, () =>
                {
                    GameObject.Destroy(oInfo.item.gameObject);
                });
    }

    /// <summary>
    /// Lays out the panel from the base size. For a base size of (4, 3), the title bar becomes (4,
    /// 0.2), and the list and shared view sit at y -0.2 with size (4, 2.8). Each row widens to 4
    /// and keeps its height.
    /// </summary>
    private void update_presentation()
    {
        this._baseItem.mesh.Update();

        this._textItem.containerSize = this._baseItem.size;
        // Insets the text by the corner radius on both axes.
        this._textItem.offset = new Vector3(this._baseItem.mesh.cornerRadius, -this._baseItem.mesh.cornerRadius, 0);
        this._textItem.Update();

        Vector3 v = this._baseItem.size;
        v.y = 0.2f;
        this._titleBar.syvelinController.item.size = v;

        v.y = this._baseItem.size.y - this._titleBar.syvelinController.item.size.y;
        {
            Vector3 oPosition = this._loginList.syvelinIGui3dItem.transform.localPosition;
            oPosition.y = -this._titleBar.syvelinController.item.size.y;
            this._loginList.syvelinIGui3dItem.transform.localPosition = oPosition;
            this._loginList.syvelinIGui3dItem.size = v;
            // The view takes the list's x and y but keeps its own z.
            oPosition.z = this._loginItemView.transform.localPosition.z;
            this._loginItemView.transform.localPosition = oPosition;
            this._loginItemView.syvelinController.item.size = v;

            List<syvelinIGui3dBaseController> oList = this._loginList.syvelinIGui3dListController.children;
            for (int i = 0; i < oList.Count; ++i)
            {
                syvelinIGui3dBaseController child = oList[i];
                // Rows keep their own height; only the width follows the panel.
                child.item.size = new Vector3(v.x, child.item.size.y, 0);
            }

            this._loginList.syvelinIGui3dListController.ForceUpdate();
        }
    }

    #endregion
}
