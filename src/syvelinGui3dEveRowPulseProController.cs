/*
 * Adds one icon button to a syvelinGui3dEveRowProController row and keeps a bool that mirrors
 * whether that button is held. onAwake builds the row, subscribes to its screen, size, layer and
 * transparency events, then creates the button and wires its down and up events to on_pulse.
 * on_pulse stores the value through SetValue, which also swaps the hand icon between the two
 * atlases, and then reports the change. Row clicks go to the row's own onClickedCallback, which
 * this class only forwards.
 */
using UnityEngine;

//
//  Eve pulse row: a push button at the right of the row, on while it is held down (down sets the
//  value, up clears it, each change goes to onValueChangeCallback)
//
public class syvelinGui3dEveRowPulseProController : syvelinIGui3dBaseController, syvelinIGui3dEveRowPulseProController
{
    private MonoBehaviour _behaviour;

    private syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();

    private syvelinIGui3dButtonProController _pulse;

    private bool _pulseState;
    private float _zHeight;

    private syvelinGui3dEveRowPulseProEvent _onValueChangeCallback;

    public syvelinGui3dEveRowProController baseItemRow { get { return _baseItem; } }

    public syvelinIGui3dItem item { get { return _baseItem.item; } }

    public syvelinIGui3dMeshText text { get { return _baseItem.text; } }

    public float zHeight { get { return _zHeight; } }

    public bool isFeedbackBarVisible
    {
        get { return _baseItem.isFeedbackBarVisible; }
        set { _baseItem.isFeedbackBarVisible = value; }
    }

    public bool isArrowSubMenuVisible
    {
        get { return _baseItem.isArrowSubMenuVisible; }
        set { _baseItem.isArrowSubMenuVisible = value; }
    }

    /// <summary>
    /// Passes straight through to the row's callback; it is separate from the pulse button, whose
    /// presses go to onValueChangeCallback.
    /// </summary>
    public syvelinGui3dEveRowProEvent onClickedCallback
    {
        get { return _baseItem.onClickedCallback; }
        set { _baseItem.onClickedCallback = value; }
    }

    public syvelinGui3dEveRowPulseProEvent onValueChangeCallback
    {
        get { return _onValueChangeCallback; }
        set { _onValueChangeCallback = value; }
    }

    public void Update()
    {
        update_presentation();
    }

    public void onAwake(MonoBehaviour behaviour)
    {
        _behaviour = behaviour;
        _baseItem.onAwake(behaviour);
        _baseItem.item.onScreenChangedCallback += (w, h) => { update_presentation(); };
        _baseItem.item.onLayerChangedCallback += (oObj, previousLayer) => { _pulse.item.layer = oObj.layer; };
        _baseItem.item.onSizeChangedCallback += (oObj, newSize, previousSize) => { update_presentation(); };
        _baseItem.item.onTransparencyCallback += (transparency) => { _pulse.item.transparency = transparency; };

        _zHeight = -0.001f;
        _pulse = syvelin.Unity.Gui.System.CreateButton(_baseItem.item, string.Empty, _zHeight);
        _pulse.item.name = "_pulse";
        // Down and up each raise onValueChangeCallback, so one press gives two calls: first with
        // GetValue true, then false.
        _pulse.onDownCallback += (sender) => { on_pulse(true); };
        _pulse.onUpCallback += (sender) => { on_pulse(false); };
        // Starts released, with the normal hand icon in white.
        SetValue(false);
    }

    public void onDestroy()
    {
        _baseItem.onDestroy();
    }

    private void on_pulse(bool value)
    {
        // SetValue runs first so the callback sees the new state; the callback fires even when the
        // value did not change.
        SetValue(value);
        if (_onValueChangeCallback != null) _onValueChangeCallback(this);
    }

    private void update_presentation()
    {
        Vector3 controllersize = _baseItem.item.size;
        // Same layout as the lock row: a square of half CalculateHeightRow(0) whose x sits one and
        // a half widths in from the right edge. For example, a height of 0.2 and a row width of 2
        // give a size of 0.1 and x = 1.85.
        _pulse.item.size = new Vector3(msUtility.CalculateHeightRow(0) / 2, msUtility.CalculateHeightRow(0) / 2, 0.0f);
        _pulse.item.transform.localPosition = new Vector3(controllersize.x - _pulse.item.size.x * 1.5f, -controllersize.y / 2 + _pulse.item.size.y / 2, _zHeight);
        _pulse.Update();
    }

    public void SetValue(bool newValue)
    {
        _pulseState = newValue;
        // Pressed uses eveIconsSelected and eveSelectionColor, released uses eveIcons and white;
        // the "hand" entry's x,y become textureSize and z,w become textureOffset.
        syvelinGui3dAtlas _icons = newValue ? syvelin.Unity.Gui.System.skin.eveIconsSelected : syvelin.Unity.Gui.System.skin.eveIcons;
        Vector4 transformUV = _icons.Get("hand");
        _pulse.item.mesh.texture = _icons.texture;
        _pulse.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
        _pulse.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
        _pulse.item.mesh.color = newValue ? syvelin.Unity.Gui.System.skin.eveSelectionColor : Color.white;
    }

    public bool GetValue()
    {
        return _pulseState;
    }
}
