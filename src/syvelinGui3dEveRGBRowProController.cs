/*
 * Builds a light-control row on top of a base row item. The row holds a colour circle button, an
 * on/off toggle button, a 0–100 brightness slider and a numeric label that shows the slider value.
 * onAwake must run before anything else: it creates the child controls under the behaviour's game
 * object and subscribes to the base item's screen, layer, size and transparency callbacks, which
 * either redo the layout or pass the change on to the children. setColor pushes an external colour
 * into the toggle, slider and circle, and getBrightness rebuilds a colour from them. Listeners
 * hear about toggle clicks, circle clicks and slider releases through three event fields.
 */
using UnityEngine;
using System;

public class syvelinGui3dEveRGBRowProController : syvelinIGui3dBaseController, syvelinIGui3dEveRGBRowProController
{
    MonoBehaviour _behaviour = null;

    /// <summary>
    /// Supplies the row's item, text, feedback bar and submenu arrow; the interface properties
    /// below forward to it, and its callbacks drive this row's layout.
    /// </summary>
    syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();
    syvelinIGui3dButtonProController _color = null;
    syvelinIGui3dButtonProController _switchButton = null;
    syvelinIGui3dSliderProController oSlider = null;
    /// <summary>
    /// onAwake replaces this instance with a new one that it initialises, parents and styles
    /// itself.
    /// </summary>
    syvelinGui3dMeshText _intensityValue = new syvelinGui3dMeshText();
    /// <summary>
    /// These icon fields are written only by setPopUpIcon.
    /// </summary>
    Texture2D iconTexture = null;
    Color32 iconColor;
    Vector2 iconTextureSize;
    Vector2 iconTextureOffset;

    /// <summary>
    /// Flipped by each toggle click and set by setColor; exposed read-only through SwitchValue.
    /// </summary>
    bool _switchState = false;

    syvelinGui3dEveRGBRowProEvent _onSwitchChangeValue = null;
    syvelinGui3dEveRGBRowProEvent _onColorPopUpClick = null;
    syvelinGui3dEveRGBRowProEvent _onBrightnessValueChange = null;

    /// <summary>
    /// Stays 0 until onAwake finishes, then holds the children's depth offset of -0.001.
    /// </summary>
    float _zHeight = 0.0f;

    public syvelinGui3dEveRGBRowProEvent onSwitchChangeValue { get { return _onSwitchChangeValue; } set { _onSwitchChangeValue = value; } }
    public syvelinGui3dEveRGBRowProEvent onBrightnessValueChange { get { return _onBrightnessValueChange; } set { _onBrightnessValueChange = value; } }

    public bool SwitchValue { get { return _switchState; } }

    public  syvelinGui3dEveRGBRowProEvent onColorPopUpClick { get { return _onColorPopUpClick; } set { _onColorPopUpClick = value; } }
    
    #region syvelinInterface

    public syvelinGui3dEveRowProController baseItemRow { get { return _baseItem; } }
    public syvelinIGui3dItem item { get { return _baseItem.item; } }
    public syvelinIGui3dMeshText text { get { return _baseItem.text; } }
    public float zHeight { get { return _zHeight; } }

    public bool isFeedbackBarVisible
    {
        set
        {
            _baseItem.isFeedbackBarVisible = value;
        }
        get
        {
            return _baseItem.isFeedbackBarVisible;
        }
    }

    public bool isArrowSubMenuVisible
    {
        set
        {
            _baseItem.isArrowSubMenuVisible = value;
        }
        get
        {
            return _baseItem.isArrowSubMenuVisible;
        }
    }

    /// <summary>
    /// Recomputes the whole layout from the base item's current size.
    /// </summary>
    public void Update() { update_presentation(); }
    #endregion

    public void onAwake(MonoBehaviour behaviour)
    {
        _behaviour = behaviour;
        // Base row set-up
        GameObject unityGameObject = _behaviour.gameObject;
        _baseItem.onAwake(behaviour);

        // Hook up the item events
        _baseItem.item.onScreenChangedCallback  += onScreenChanged;
        _baseItem.item.onLayerChangedCallback   += onLayerChanged;
        _baseItem.item.onSizeChangedCallback    += onSizeChanged;
        _baseItem.item.onTransparencyCallback   += onTransparencyChanged;

        _baseItem.text.anchor = TextAnchor.UpperLeft;

        _baseItem.item.mesh.textureSize = new Vector2(1, 2);

        // Every child is placed 0.001 units along negative z relative to the row, which separates
        // it in depth from the row's own mesh.
        Vector3 displacement = new Vector3(0, 0, -0.001f);
        _color = syvelin.Unity.Gui.System.CreateButton();
        _color.item.gameObject.transform.parent = unityGameObject.transform;
        _color.item.gameObject.transform.localPosition = new Vector3(_color.item.gameObject.transform.localPosition.x, _color.item.gameObject.transform.localPosition.y, displacement.z);
        _color.text.text = String.Empty;
        _color.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
        // The atlas lookup returns a Vector4: xy is used as the texture size and zw as the texture
        // offset of the icon.
        Vector4 transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("circle");
        _color.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
        _color.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);

        // Plain assignment, not +=, so any earlier graphics-state handler is replaced by one that
        // does nothing.
        _color.onGfxStateCallback = (syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState) =>
        {
        };

        _color.onClickedCallback += (syvelinIGui3dButtonProController sender) =>
        {
            if (_onColorPopUpClick != null)
                _onColorPopUpClick(this);
        };


        _switchButton = syvelin.Unity.Gui.System.CreateButton();
        _switchButton.item.gameObject.transform.parent = unityGameObject.transform;
        _switchButton.item.gameObject.transform.localPosition = new Vector3(_switchButton.item.gameObject.transform.localPosition.x, _switchButton.item.gameObject.transform.localPosition.y, displacement.z);
        _switchButton.text.text = String.Empty;
        _switchButton.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
        _switchButton.toggle = true;

        transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("circle");
        _switchButton.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
        _switchButton.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
        _switchButton.item.mesh.color = Color.white;

        _switchButton.onGfxStateCallback = (syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState) =>
        {
        };

        // The state is flipped before the look is swapped and listeners are called, so a listener
        // that reads SwitchValue sees the new state. On: selected atlas with the selection colour.
        // Off: normal atlas in white.
        _switchButton.onClickedCallback += (syvelinIGui3dButtonProController sender) =>
        {
            _switchState = !_switchState;
            if (_switchState)
            {
                _switchButton.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIconsSelected.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIconsSelected.Get("circle");
                _switchButton.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _switchButton.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _switchButton.item.mesh.color = syvelin.Unity.Gui.System.skin.eveSelectionColor;
            }
            else
            {
                _switchButton.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
                transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("circle");
                _switchButton.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
                _switchButton.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
                _switchButton.item.mesh.color = Color.white;
            }

            if (_onSwitchChangeValue != null)
                _onSwitchChangeValue(this);
        };

        // slider config

        oSlider = syvelin.Unity.Gui.System.CreateSlider();
        oSlider.item.transform.parent = _baseItem.item.transform;
        oSlider.item.mesh.texture = null;
        // No texture and a fully transparent colour make the slider's own background mesh
        // invisible.
        oSlider.item.mesh.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        oSlider.min = 0;
        oSlider.max = 100;
        // Fires on every slider change and only refreshes the label. Convert.ToInt32 rounds half
        // to even, so 42.5 shows 42 and 43.5 shows 44, while the initial label below truncates
        // with a cast.
        oSlider.onChangeCallback += (syvelinIGui3dSliderProController sender) =>
        {
            _intensityValue.text = Convert.ToInt32(oSlider.value).ToString();
            _intensityValue.Update();
        };
        // Listeners are told about brightness only when the handle is released, not on each
        // intermediate change.
        oSlider.handler.onUpCallback += (syvelinIGui3dButtonProController sender) =>
        {
            if (_onBrightnessValueChange != null)
                _onBrightnessValueChange(this);
        };
        
        _intensityValue = new syvelinGui3dMeshText();
        _intensityValue.Init();
        _intensityValue.gameObject.name = "_intensityValue";
        _intensityValue.color = syvelinGui3dSystem.skin.textColor;
        _intensityValue.transform.parent = unityGameObject.transform;
        _intensityValue.transform.localPosition = displacement;
        _intensityValue.anchor = TextAnchor.UpperRight;
        _intensityValue.overflow = false;
        // The label's font is 30% of the standard row height.
        _intensityValue.fontSize = msUtility.CalculateHeightRow(0f) * 0.3f;
        _intensityValue.text = ((int)oSlider.value).ToString();
        _intensityValue.Update();

        _zHeight = displacement.z;
    }

    public void onDestroy()
    {
        _intensityValue.Term();
        _baseItem.onDestroy();
    }

    void onScreenChanged(float w, float h)
    {
        update_presentation();
    }

    /// <summary>
    /// Copies the row's new layer to every child so that they stay visible to the same cameras as
    /// the row.
    /// </summary>
    void onLayerChanged(GameObject oObj, int previousLayer)
    {
        int l = oObj.layer;
        _color.item.layer = l;
        _switchButton.item.layer = l;
        oSlider.item.layer = l;
        _intensityValue.gameObject.layer = l;
    }

    void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        update_presentation();
    }

    /// <summary>
    /// Passes the row's transparency on to all four children; the row's own item is handled by the
    /// base.
    /// </summary>
    void onTransparencyChanged(float transparency)
    {
        _color.item.transparency = transparency;
        _switchButton.item.transparency = transparency;
        oSlider.item.transparency = transparency;
        _intensityValue.transparency = transparency;
    }

    void update_presentation()
    {
        // item pro
        Vector3 parentSize = _baseItem.item.size;
        _color.item.size = new Vector3(parentSize.x * 0.06f, parentSize.x * 0.06f, 0);

        _switchButton.item.size = new Vector3(msUtility.CalculateHeightRow(0f)/2, msUtility.CalculateHeightRow(0f)/2, 0);
        
        _switchButton.item.gameObject.transform.localPosition = new Vector3(parentSize.x - _switchButton.item.size.x - _switchButton.item.size.x * 0.5f
                                                                            , -(_baseItem.item.size.y / 2 - (_baseItem.item.size.y / 2 - _color.item.size.y / 2))
                                                                            , _color.item.gameObject.transform.localPosition.z);

        _color.item.size = _switchButton.item.size;
        _color.item.gameObject.transform.localPosition = new Vector3(parentSize.x - _switchButton.item.size.x * 2 - _switchButton.item.size.x
                                                                        ,_switchButton.item.transform.localPosition.y
                                                                       , _color.item.gameObject.transform.localPosition.z);

        // slider pro
        oSlider.item.size = new Vector3(_baseItem.item.size.x, msUtility.CalculateHeightRow(0f)*0.9f, _baseItem.item.size.z);
        // The slider spans the full row width and hangs from the vertical middle of the row.
        oSlider.item.transform.localPosition = new Vector3(0, -(_baseItem.item.size.y / 2), oSlider.item.transform.localPosition.z );

        // With row height H=2 and circle size 0.5, the y offset is -(1 - 0.5)/2 - 0.125 = -0.375.
        // The intensity label below uses the same y, so both texts line up.
        _baseItem.text.offset = new Vector3(_baseItem.text.offset.x, -(_baseItem.item.size.y / 2 - _color.item.size.y) / 2 - _color.item.size.y / 4);
        _baseItem.text.Update();

        _intensityValue.containerSize = _baseItem.item.size;
        // Moves the right-anchored value label left by four circle widths, which keeps it clear of
        // the circle and toggle at the right edge.
        _intensityValue.offset = new Vector3(-_color.item.size.x * 4, -(_baseItem.item.size.y / 2 - _color.item.size.y) / 2 - _color.item.size.y / 4);
        _intensityValue.Update();
    }

    /// <summary>
    /// Sets the toggle on for any non-black RGB and off for black, ignoring alpha, without raising
    /// the switch event. It then moves the slider to the colour's HSB brightness times 100 (0.5
    /// becomes 50) and paints the circle with the same hue at full brightness.
    /// </summary>
    public void setColor(Color32 color)
    {
        Vector4 transformUV;

        if (color.r == 0 && color.g == 0 && color.b == 0)
        {
            _switchState = false;
            _switchButton.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIcons.texture;
            transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("circle");
            _switchButton.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
            _switchButton.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
            _switchButton.item.mesh.color = Color.white;
        }
        else
        {
            _switchState = true;
            _switchButton.item.mesh.texture = syvelin.Unity.Gui.System.skin.eveIconsSelected.texture;
            transformUV = syvelin.Unity.Gui.System.skin.eveIconsSelected.Get("circle");
            _switchButton.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
            _switchButton.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
            _switchButton.item.mesh.color = syvelin.Unity.Gui.System.skin.eveSelectionColor;
        }

        // A colour with alpha 0 is made opaque before the HSB conversion, so the circle never
        // becomes invisible from the incoming alpha.
        if (color.a == 0)
        {
            color = new Color32(color.r, color.g, color.b, 255);
        }

        HSBColor hsbcolor = new HSBColor(color);
        if (hsbcolor.b>0.0f)
        {
            _switchState = true;
        }
        oSlider.SetValue(hsbcolor.b * 100.0f);

        // Brightness now lives in the slider, so the circle shows only hue and saturation at full
        // brightness.
        hsbcolor.b = 1.0f;

        _color.item.mesh.color = hsbcolor.ToColor();
        _color.item.mesh.Update();
    }

    /// <summary>
    /// Only stores the icon data; nothing else in this row changes.
    /// </summary>
    public void setPopUpIcon(Texture2D texture, Color32 color, Vector2 textureOffset, Vector2 textureSize)
    {
        iconTexture = texture;
        iconColor = color;
        iconTextureOffset = textureOffset;
        iconTextureSize = textureSize;
    }

    /// <summary>
    /// Rebuilds a colour from the circle's hue and saturation, using the slider's position as the
    /// HSB brightness.
    /// </summary>
    public Color32 getBrightness()
    {
        HSBColor hsbcolor = new HSBColor(_color.item.mesh.color);
        hsbcolor.b = oSlider.position;
        return hsbcolor.ToColor();
    }
}
