/*
 * Builds a row with three toggle icon buttons that act as one exclusive choice: left arrow for
 * value 1, hand for 2 and right arrow for 3, with GetValue returning -1 when none is selected.
 * onAwake must run before anything else, since it starts the base row, hooks the row item's
 * screen, layer, size and transparency events, and creates the buttons as children of the host
 * object. A click flips the button; then, when a value-change callback is set, SetValue selects
 * that button alone and swaps the atlas and colour of all three before the callback fires. Update
 * and the size and screen events rerun update_presentation, which packs the buttons at the row's
 * right end.
 */
using UnityEngine;
using syvelin.Unity;

public class syvelinGui3dEveRowShutterProController : syvelinIGui3dBaseController, syvelinIGui3dEveRowShutterProController
{
    //Eve Row Shutter
    private syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();

    /// <summary>
    /// Host component whose game object becomes the parent of all three buttons.
    /// </summary>
    private MonoBehaviour _behaviour;
    private syvelinIGui3dButtonProController _arrowLeft;
    private syvelinIGui3dButtonProController _arrowRight;
    private syvelinIGui3dButtonProController _hand;

    /// <summary>
    /// Local z offset given to the buttons, stored at the end of onAwake; zHeight reads 0 until
    /// then.
    /// </summary>
    private float _zHeight;
    private bool _switchState;
    /// <summary>
    /// Raised with this controller after a click and when an arrow shows its selected look. When it
    /// is null, clicks never reach SetValue, so each button just flips on its own and more than one
    /// can end up selected.
    /// </summary>
    private syvelinGui3dEveRowShutterProEvent _onValueChangeCallback;
    private syvelinGui3dEveRowProEvent _onClickedCallback;

    //Accessors
    public syvelinGui3dEveRowProController baseItemRow { get { return _baseItem; } }
    public syvelinIGui3dItem item { get { return _baseItem.item; } }
    public syvelinIGui3dMeshText text { get { return _baseItem.text; } }
    
    public float zHeight { get { return _zHeight; } }
    public bool isFeedbackBarVisible { get { return _baseItem.isFeedbackBarVisible; } set { _baseItem.isFeedbackBarVisible = value; } }
    public bool isArrowSubMenuVisible { get { return _baseItem.isArrowSubMenuVisible; } set { _baseItem.isArrowSubMenuVisible = value; } }
    public syvelinGui3dEveRowShutterProEvent onValueChangeCallback { get { return _onValueChangeCallback; } set { _onValueChangeCallback = value; } }
    public syvelinGui3dEveRowProEvent onClickedCallback { get { return _baseItem.onClickedCallback; } set { _baseItem.onClickedCallback = value; } }

    /// <summary>
    /// Reruns the whole layout on every call, so button sizes and positions follow the row's
    /// current size even without a size event.
    /// </summary>
    public void Update()
    {
        update_presentation();
    }

    public void onAwake(MonoBehaviour behaviour)
    {
        _behaviour = behaviour;
        GameObject oObj = _behaviour.gameObject;

        _baseItem.onAwake(behaviour);
        // These handlers pass row changes on to the buttons: layer and transparency are copied,
        // while screen and size changes redo the layout.
        _baseItem.item.onScreenChangedCallback += onScreenChanged;
        _baseItem.item.onLayerChangedCallback += onLayerChanged;
        _baseItem.item.onSizeChangedCallback += onSizeChanged;
        _baseItem.item.onTransparencyCallback += onTransparencyChanged;

        // Only z is used: each button keeps its own x and y but is placed at -0.001 on the row's
        // local z, just off the row's plane.
        Vector3 oOffset = new Vector3(0f, 0f, -(0.001f));

        //Create Arrow Left
        var transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("arrow");
        
        // transformUV holds one atlas entry: x and y become the texture size and z and w the
        // offset. The lambdas below capture this single local and reload it before every use, so
        // none of them relies on a value left by another.
        _arrowLeft = syvelin.Unity.Gui.System.CreateButton();
        _arrowLeft.item.gameObject.transform.parent = oObj.transform;
        _arrowLeft.item.gameObject.transform.localPosition = new Vector3(_arrowLeft.item.gameObject.transform.localPosition.x, _arrowLeft.item.gameObject.transform.localPosition.y, oOffset.z);
        _arrowLeft.text.text = string.Empty;
        _arrowLeft.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
        _arrowLeft.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
        _arrowLeft.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
        _arrowLeft.toggle = true;
        // Restyles only when this button shows as selected: it gets the selected atlas and
        // selection colour, and the other two go back to the normal atlas and white. The
        // unselected state changes nothing here, so a look is reset only by another button or by
        // SetValue.
        _arrowLeft.onGfxStateCallback = (syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState) =>
        {
            if (sender.selected)
            {
                _arrowLeft.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIconsSelected.texture;

                transformUV = syvelin.Unity.Gui.System.skin.eveIconsSelected.Get("arrow");
                _arrowLeft.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _arrowLeft.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _arrowLeft.item.mesh.color = syvelin.Unity.Gui.System.skin.eveSelectionColor;

                _arrowRight.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("arrow");
                _arrowRight.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _arrowRight.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _arrowRight.item.mesh.color = Color.white;

                _hand.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("hand");
                _hand.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _hand.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _hand.item.mesh.color = Color.white;

                // Both arrow buttons also notify listeners from this style handler; the hand's
                // handler does not.
                if (_onValueChangeCallback != null)
                    _onValueChangeCallback(this);
            }
        };
        _arrowLeft.item.mesh.color = Color.white;
        _arrowLeft.onClickedCallback += (syvelinIGui3dButtonProController sender) =>
        {
            // Flip first, then SetValue(1) forces selected back on. With a callback set, clicking
            // an already selected arrow flips it to false and SetValue turns it on again, so a
            // choice cannot be cleared by clicking.
            sender.selected = !sender.selected;
            if (_onValueChangeCallback != null)
            {
                SetValue(1);
                _onValueChangeCallback(this);
            }
        };

        //Create Arrow Right
        _arrowRight = syvelin.Unity.Gui.System.CreateButton();
        _arrowRight.item.gameObject.transform.parent = oObj.transform;
        _arrowRight.item.gameObject.transform.localPosition = new Vector3(_arrowRight.item.gameObject.transform.localPosition.x, _arrowRight.item.gameObject.transform.localPosition.y, oOffset.z);
        _arrowRight.text.text = string.Empty;
        _arrowRight.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
        transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("arrow");
        _arrowRight.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
        _arrowRight.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
        _arrowRight.toggle = true;
        _arrowRight.onGfxStateCallback = (syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState) =>
        {
            if (sender.selected)
            {
                _arrowRight.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIconsSelected.texture;

                transformUV = syvelin.Unity.Gui.System.skin.eveIconsSelected.Get("arrow");
                _arrowRight.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _arrowRight.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _arrowRight.item.mesh.color = syvelin.Unity.Gui.System.skin.eveSelectionColor;

                _arrowLeft.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("arrow");
                _arrowLeft.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _arrowLeft.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _arrowLeft.item.mesh.color = Color.white;

                _hand.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("hand");
                _hand.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _hand.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _hand.item.mesh.color = Color.white;

                if (_onValueChangeCallback != null)
                    _onValueChangeCallback(this);
            }
        };
        // Both arrows use the same atlas cell; turning this one's UVs by 180 degrees makes it
        // point the other way.
        _arrowRight.item.mesh.RotateUV(180);
        _arrowRight.item.mesh.color = Color.white;
        _arrowRight.onClickedCallback += (syvelinIGui3dButtonProController sender) =>
        {
            sender.selected = !sender.selected;
            if (_onValueChangeCallback != null)
            {
                // The right arrow reports 3, the value GetValue checks first.
                SetValue(3);
                _onValueChangeCallback(this);
            }
        };

        //Create Hand
        _hand = syvelin.Unity.Gui.System.CreateButton();
        _hand.item.gameObject.transform.parent = oObj.transform;
        _hand.item.gameObject.transform.localPosition = new Vector3(_hand.item.gameObject.transform.localPosition.x, _hand.item.gameObject.transform.localPosition.y, oOffset.z);
        _hand.text.text = string.Empty;
        _hand.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
        transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("hand");
        _hand.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
        _hand.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
        _hand.toggle = true;
        _hand.onGfxStateCallback = (syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState) =>
        {
            if (sender.selected)
            {
                _hand.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIconsSelected.texture;

                transformUV = syvelin.Unity.Gui.System.skin.eveIconsSelected.Get("hand");
                _hand.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _hand.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _hand.item.mesh.color = syvelin.Unity.Gui.System.skin.eveSelectionColor;

                _arrowLeft.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("arrow");
                _arrowLeft.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _arrowLeft.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _arrowLeft.item.mesh.color = Color.white;

                _arrowRight.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("arrow");
                _arrowRight.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _arrowRight.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _arrowRight.item.mesh.color = Color.white;
            }
        };
        _hand.item.mesh.color = Color.white;
        _hand.onClickedCallback += (syvelinIGui3dButtonProController sender) =>
        {
            sender.selected = !sender.selected;
            if (_onValueChangeCallback != null)
            {
                // The hand reports 2; like the arrows, it becomes exclusive only through SetValue,
                // so only when a callback is set.
                SetValue(2);
                _onValueChangeCallback(this);
            }
        };

        // Stored last, so zHeight reads 0 until the buttons exist.
        _zHeight = oOffset.z;
    }

    public void onDestroy()
    {
        _baseItem.onDestroy();
    }

    private void onScreenChanged(float w, float h) { update_presentation(); }
    private void onLayerChanged(GameObject oObj, int previousLayer)
    {
        // Keeps all three buttons on the layer the row object now uses; previousLayer is ignored.
        _hand.item.layer = _arrowLeft.item.layer = _arrowRight.item.layer = oObj.layer;
    }
    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize) { update_presentation(); }
    /// <summary>
    /// Copies the row's transparency to each button so they fade together with the row.
    /// </summary>
    private void onTransparencyChanged(float transparency) { _hand.item.transparency = _arrowLeft.item.transparency = _arrowRight.item.transparency = transparency; }

    private void update_presentation()
    {
        Vector3 size = _baseItem.item.size;
        Vector3 v3Delta = syvelin.Unity.Gui.System.mainCamera.worldViewDelta;
        float fRow0Height = msUtility.CalculateHeightRow(0);

        float x = v3Delta.x - fRow0Height;

        _arrowLeft.item.size = new Vector3(size.x * 0.06f, size.x * 0.06f, 0f);
        _arrowRight.item.size = new Vector3(size.x * 0.06f, size.x * 0.06f, 0f);

        //Arrow Right
        Vector3 pos = _arrowRight.item.gameObject.transform.localPosition;
        // All three buttons share the side s = CalculateHeightRow(0) / 2 and get y = -size.y / 2 +
        // s / 2. The right arrow's x is size.x - 1.5 s; with s = 0.1 and a row 2 wide that gives
        // 1.85.
        _arrowRight.item.size = new Vector3(msUtility.CalculateHeightRow(0) / 2f, msUtility.CalculateHeightRow(0) / 2f, 0);
        _arrowRight.item.gameObject.transform.localPosition = new Vector3(size.x - _arrowRight.item.size.x - _arrowRight.item.size.x * 0.5f, -size.y / 2f + _arrowRight.item.size.y / 2f, pos.z);
        //Hand
        _hand.item.size = new Vector3(size.x * 0.06f, size.x * 0.06f, 0f);
        pos = _hand.item.gameObject.transform.localPosition;
        _hand.item.size = new Vector3(msUtility.CalculateHeightRow(0) / 2f, msUtility.CalculateHeightRow(0) / 2f, 0);
        // The hand sits one right-arrow width further left: x = size.x - 2.5 s, 1.75 in the
        // example. The right arrow must already be sized here, since its size is read.
        _hand.item.gameObject.transform.localPosition = new Vector3(size.x - _hand.item.size.x - _hand.item.size.x * 0.5f - _arrowRight.item.size.x, -size.y / 2f + _hand.item.size.y / 2f, pos.z);
        //Arrow Left
        pos = _arrowLeft.item.gameObject.transform.localPosition;
        _arrowLeft.item.size = new Vector3(msUtility.CalculateHeightRow(0) / 2f, msUtility.CalculateHeightRow(0) / 2f, 0);
        // The left arrow steps two hand widths back from the right-arrow slot: x = size.x - 3.5 s,
        // 1.65 in the example, so the three sit s apart. The hand must be sized before this line.
        _arrowLeft.item.gameObject.transform.localPosition = new Vector3(size.x - _arrowLeft.item.size.x - _arrowLeft.item.size.x * 0.5f - _hand.item.size.x * 2f, -size.y / 2f + _arrowLeft.item.size.y / 2f, pos.z);
    }

    /// <summary>
    /// Checks the right arrow, then the hand, then the left arrow, so when independent toggling has
    /// left several selected, the highest value wins: right and left both selected returns 3.
    /// </summary>
    public int GetValue()
    {
        if (_arrowRight.selected) return 3;
        else if (_hand.selected) return 2;
        else if (_arrowLeft.selected) return 1;
        else return -1;
    }

    /// <summary>
    /// Sets the selection flags and the look of all three buttons for 1, 2 or 3; any other value
    /// changes nothing. It does not raise onValueChangeCallback, so a caller that needs listeners
    /// told must call it, as the click handlers do.
    /// </summary>
    public void SetValue(int newValue)
    {
        var transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("arrow");
        switch (newValue)
        {
            // The chosen button gets the selected atlas entry and selection colour, and the other
            // two get the normal atlas and white, so exactly one looks selected.
            case 3:
                _arrowRight.selected = true;
                _hand.selected = false;
                _arrowLeft.selected = false;

                _arrowRight.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIconsSelected.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIconsSelected.Get("arrow");
                _arrowRight.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _arrowRight.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _arrowRight.item.mesh.color = syvelin.Unity.Gui.System.skin.eveSelectionColor;

                _arrowLeft.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("arrow");
                _arrowLeft.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _arrowLeft.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _arrowLeft.item.mesh.color = Color.white;

                _hand.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("hand");
                _hand.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _hand.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _hand.item.mesh.color = Color.white;
                break;
            case 2:
                _arrowRight.selected = false;
                _hand.selected = true;
                _arrowLeft.selected = false;

                _hand.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIconsSelected.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIconsSelected.Get("hand");
                _hand.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _hand.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _hand.item.mesh.color = syvelin.Unity.Gui.System.skin.eveSelectionColor;

                _arrowLeft.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("arrow");
                _arrowLeft.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _arrowLeft.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _arrowLeft.item.mesh.color = Color.white;

                _arrowRight.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("arrow");
                _arrowRight.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _arrowRight.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _arrowRight.item.mesh.color = Color.white;
                break;
            case 1:
                _arrowRight.selected = false;
                _hand.selected = false;
                _arrowLeft.selected = true;

                _arrowLeft.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIconsSelected.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIconsSelected.Get("arrow");
                _arrowLeft.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _arrowLeft.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _arrowLeft.item.mesh.color = syvelin.Unity.Gui.System.skin.eveSelectionColor;

                _arrowRight.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("arrow");
                _arrowRight.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _arrowRight.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _arrowRight.item.mesh.color = Color.white;

                _hand.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("hand");
                _hand.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _hand.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _hand.item.mesh.color = Color.white;
                break;
        }
    }
}
