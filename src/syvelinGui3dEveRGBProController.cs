/*
 * Runs a color wheel picker: a circle mesh with a draggable handle, a 6 by 2 grid of preset
 * buttons below it and a divider line between them. The current color is kept both as _color and
 * as hue, saturation and brightness. Dragging the handle turns its position into hue and
 * saturation, while SetColor, SetHSB, a handle click and a preset click set the values and move
 * the handle through update_handlers_from_hsb. update_presentation lays everything out from the
 * item size and sets the wheel centre that both dragging and handle placement measure from.
 * Presets are saved by long press and applied by click, and changes are reported through the
 * callbacks.
 */
using UnityEngine;

public class syvelinGui3dEveRGBProController : syvelinIGui3dBaseController, syvelinIGui3dEveRGBProController
{
    private MonoBehaviour _behaviour = null;
    private syvelinGui3dItem _baseItem = null;
    private syvelinGui3dMeshText _textItem = null;

    private syvelinGui3dMeshColorCircle _colorMesh = null;
    /// <summary>
    /// Local position of the handle's top-left corner when the handle sits on the wheel centre; set
    /// by update_presentation and used as the origin by the drag handler and
    /// update_handlers_from_hsb.
    /// </summary>
    private Vector3 _colorHandlerOffset = Vector3.zero;
    private syvelinIGui3dButtonProController _colorHandler = null;
    /// <summary>
    /// Depth the handle is forced back to after every move, so repositioning never changes its
    /// layering.
    /// </summary>
    private float _colorHandlerZPosition = 0.0f;

    private syvelinIGui3dEveButtonMatrixProController _presetsHandler = null;
    /// <summary>
    /// One stored color per preset button, matching the 6 by 2 matrix created in onAwake.
    /// </summary>
    private Color32[] _presets = new Color32[12];
    
    private Color _color = Color.black;
    /// <summary>
    /// Dragging never changes brightness; only SetColor, SetHSB and the handle click set it.
    /// </summary>
    private float _brightness = 1.0f;
    private float _saturation = 0.0f;
    private float _hue = 0.0f;

    private float _zHeight = 0.0f; 

    /// <summary>
    /// Two-point line drawn as the divider along the top of the preset grid.
    /// </summary>
    private syvelinGui3dMeshChart _lines = null;
    private Vector3[] _linesPoints = new Vector3[2];
    private Color[] _linesColors = new Color[2];

    private syvelinGui3dEveColorProEvent _onColorChangeCallback = null;
    public syvelinGui3dEveColorProEvent onColorChangeCallback
    {
        get
        {
            return this._onColorChangeCallback;
        }
        set
        {
            this._onColorChangeCallback = value;
        }
    }

    private syvelinGui3dEveColorProPresetEvent _onColorPresetChangeCallback = null;
    public syvelinGui3dEveColorProPresetEvent onColorPresetChangeCallback
    {
        get
        {
            return this._onColorPresetChangeCallback;
        }
        set
        {
            this._onColorPresetChangeCallback = value;
        }
    }

    private syvelinGui3dEveColorUpEvent _onMouseUpCallback = null;
    public syvelinGui3dEveColorUpEvent onMouseUpCallback
    {
        get
        {
            return this._onMouseUpCallback;
        }
        set
        {
            this._onMouseUpCallback = value;
        }
    }

    private syvelinGui3dEveColorProPresetEvent _onColorPresetClickCallback = null;
    public syvelinGui3dEveColorProPresetEvent onColorPresetClickCallback
    {
        get
        {
            return this._onColorPresetClickCallback;
        }
        set
        {
            this._onColorPresetClickCallback = value;
        }
    }

    public syvelinIGui3dItem item
    {
        get
        {
            return this._baseItem;
        }
    }

    public syvelinIGui3dMeshText text
    {
        get
        {
            return this._textItem;
        }
    }

    public float zHeight
    {
        get
        {
            return this._zHeight;
        }
    }

    public void Update()
    {
        this.update_presentation();
    }

    public Color color
    {
        get
        {
            return this._color;
        }
    }

    public float hue
    {
        get
        {
            return this._hue;
        }
    }

    public float saturation
    {
        get
        {
            return this._saturation;
        }
    }

    public float brightness
    {
        get
        {
            return this._brightness;
        }
    }

    public void onAwake(MonoBehaviour behaviour)
    {
        this._behaviour = behaviour;
        GameObject go = this._behaviour.gameObject;

        this._baseItem = new syvelinGui3dItem();
        this._baseItem.Init(go, go.GetComponent<BoxCollider>(), this);
        this._baseItem.onScreenChangedCallback += this.onScreenChanged;
        this._baseItem.onLayerChangedCallback += this.onLayerChanged;
        this._baseItem.onSizeChangedCallback += this.onSizeChanged;
        this._baseItem.onTransparencyCallback += this.onTransparencyChanged;

        this._baseItem.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
        this._baseItem.mesh.texture = null;

        // Each layer below steps 0.001 further along negative z: the text at -0.001, the wheel at
        // -0.002, then the handle, presets and divider at -0.003, which also becomes zHeight.
        Vector3 pos = new Vector3(0.0f, 0.0f, -0.001f);

        this._textItem = new syvelinGui3dMeshText();
        this._textItem.Init();
        this._textItem.gameObject.name = "_textItem";
        this._textItem.text = string.Empty;
        this._textItem.anchor = TextAnchor.MiddleCenter;
        this._textItem.color = syvelin.Unity.Gui.System.skin.textColor;
        this._textItem.gameObject.transform.parent = go.transform;
        this._textItem.gameObject.transform.localPosition = pos;
        pos.z += -0.001f;

        GameObject cgo = new GameObject("_BrightnessMesh");
        cgo.transform.parent = this.item.transform;
        cgo.transform.localPosition = new Vector3(0.0f, 0.0f, -0.01f);
        this._colorMesh = new syvelinGui3dMeshColorCircle();
        this._colorMesh.Init();
        this._colorMesh.gameObject.name = "_colorMesh";
        this._colorMesh.gameObject.transform.parent = go.transform;
        this._colorMesh.gameObject.transform.localPosition = pos;
        // 512 segments and a thickness of 0.2 shape the wheel mesh; Rebuild applies them.
        this._colorMesh.steps = 512;
        this._colorMesh.thickness = 0.2f;
        this._colorMesh.Rebuild();
        this._colorMesh.color = Color.white;
        pos.z += -0.001f;

        this._colorHandler = syvelin.Unity.Gui.System.CreateButton();
        this._colorHandler.item.name = "_colorHandler";
        this._colorHandler.item.transform.parent = go.transform;
        this._colorHandler.item.transform.localPosition = pos;
        this._colorHandler.item.selectable.parentNotify = false;
        this._colorHandlerZPosition = pos.z;
        this._colorHandler.label = string.Empty;
        this._colorHandler.onGfxStateCallback = this.onGfxColorHandler;
        this._colorHandler.item.mesh.texture = syvelin.Unity.Gui.System.skin.itemBackgroundTexture;
        this._colorHandler.item.mesh.color = Color.white;

        this._colorHandler.onClickedCallback += this.onHandlerColorClicked;

        // Dragging sets hue and saturation, releasing reports the color, and a plain click resets
        // the color to white.
        this._colorHandler.item.isDraggable = true;
        this._colorHandler.item.selectionCallbacks.onDragCallback += this.onHandlerColorDrag;
        this._colorHandler.item.selectionCallbacks.onUpCallback += this.onHandlerColorMouseUp;

        this._presetsHandler = msTest.CreateButtonMatrix(this._baseItem.transform, this._baseItem.layer);
        this._presetsHandler.item.name = "_presetsHandler";
        this._presetsHandler.item.transform.parent = go.transform;
        this._presetsHandler.item.transform.localPosition = pos;
        // Twelve buttons, one per entry of _presets.
        this._presetsHandler.CreateMatrix(6, 2);
        this._presetsHandler.item.mesh.isEmpty = true;

        for(int i = 0; i < this._presetsHandler.count; ++i)
        {
            syvelinIGui3dEveButtonPresetProController b = this._presetsHandler.GetButton(i);
            b.text.text = string.Empty;
            b.item.mesh.texture = syvelin.Unity.Gui.System.skin.evePresetTexture;
            b.item.mesh.color = Color.black;
            
            // A long press saves the current color into the slot and a click applies it; both find
            // the slot through GetButtonID.
            b.longDown = true;
            b.onLongDownCallback += this.onPresetSave;
            b.onClickedCallback += this.onPresetClicked;
            b.onGfxStateCallback = this.onGfxPreset;

            this._presets[i] = Color.black;
        }

        this._lines = new syvelinGui3dMeshChart();
        this._lines.Init();
        this._lines.gameObject.name = "_lines";
        this._lines.gameObject.transform.parent = this._baseItem.transform;
        this._lines.gameObject.transform.localPosition = pos;
        // The divider mesh is turned 90 degrees about z at creation; update_presentation fills in
        // its points.
        this._lines.gameObject.transform.Rotate(0.0f, 0.0f, 90.0f);
        this._lines.eType = EChartType.MixedLine;
        this._lines.color = Color.grey;

        for(int i = 0; i < this._linesColors.Length; ++i)
        {
            this._linesColors[i] = Color.white;
            this._linesPoints[i] = Vector3.zero;
        }

        this._zHeight = pos.z;
    }

    public void onDestroy()
    {
        this._colorMesh.Term();
        this._textItem.Term();
        this._baseItem.Term();
        this._lines.Term();
    }




    private void onScreenChanged(float w, float h)
    {
        this.update_presentation();
    }

    private void onLayerChanged(GameObject oObj, int previousLayer)
    {
        this._textItem.gameObject.layer = this._colorMesh.gameObject.layer = this._colorHandler.item.layer = this._presetsHandler.item.layer = this._lines.gameObject.layer = oObj.layer;
    }

    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        this.update_presentation();
    }

    private void onTransparencyChanged(float transparency)
    {
        this._textItem.transparency = this._colorMesh.transparency = this._colorHandler.item.transparency = this._presetsHandler.item.transparency = transparency;
    }

    private void update_presentation()
    {
        Vector3 size;
        float offset = 0.0f;

        // The wheel side is 95% of the shorter item side, with a 5% gap from the top. If that side
        // is taller than 62.5% of the item height, it shrinks to 55% and the gap is dropped. For
        // example, a 4 by 2 item gives 1.9, which is over 1.25, so the side becomes 1.045 with no
        // gap; a 2 by 4 item keeps 1.9 with a gap of 0.1.
        if(this._baseItem.size.x >= this._baseItem.size.y)
        {
            size = new Vector3(this._baseItem.size.y - this._baseItem.size.y * 0.05f, this._baseItem.size.y - this._baseItem.size.y * 0.05f);
            offset = this._baseItem.size.y * 0.05f;
        }
        else
        {
            size = new Vector3(this._baseItem.size.x - this._baseItem.size.x * 0.05f, this._baseItem.size.x - this._baseItem.size.x * 0.05f);
            offset = this._baseItem.size.x * 0.05f;
        }

        if(size.y > this._baseItem.size.y * 0.625f)
        {
            size *= 0.55f;
            offset = 0.0f;
        }

        Vector3 pos = this._colorMesh.transform.localPosition;
        // The wheel is centred horizontally and pushed down by the gap.
        pos.x = (this._baseItem.size.x - size.x) * 0.5f;
        pos.y = -offset;

        Vector3 circlePos = pos;

        this._colorMesh.transform.localPosition = pos;
        this._colorMesh.size = size;
        this._colorMesh.Update();

        pos = this._colorHandler.item.transform.localPosition;
        // The handle is a quarter of the wheel size, and its top-left corner is moved half a
        // handle left and up from the wheel centre so the handle sits centred on it; for example,
        // a wheel at (1, 0) with side 2 gives a 0.5 handle at (1.75, -0.75).
        pos.x = circlePos.x + size.x * 0.5f;
        pos.y = circlePos.y + size.y * -0.5f;

        size = this._colorMesh.size * 0.25f;
        pos.x -= size.x * 0.5f;
        pos.y += size.y * 0.5f;
        this._colorHandlerOffset = pos;
        this._colorHandler.item.transform.localPosition = pos;
        this._colorHandler.item.size = size;

        // The handle is re-placed from the stored hue and saturation because the centre may have
        // moved.
        this.update_handlers_from_hsb();

        // The presets take the full width and the height left under the gap, the wheel and a
        // further 0.1 gap, and the divider runs across the item at the grid's top edge.
        this._presetsHandler.item.size = new Vector3(this._baseItem.size.x, this._baseItem.size.y - (offset + this._colorMesh.size.y + 0.1f));
        this._presetsHandler.item.transform.localPosition = new Vector3((this._baseItem.size.x - this._presetsHandler.item.size.x) / 2.0f, -(offset + this._colorMesh.size.y + 0.1f), this._presetsHandler.item.transform.localPosition.z);

        this._linesPoints[0].x = 0.0f;
        this._linesPoints[0].y = this._presetsHandler.item.transform.localPosition.y;
        this._linesPoints[1].x = this._baseItem.size.x;
        this._linesPoints[1].y = this._presetsHandler.item.transform.localPosition.y;

        this._lines.SetMixedLine(this._linesPoints, this._linesColors);
        this._lines.Update();
    }

    private void onGfxColorHandler(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)
    {

    }

    private void onHandlerColorClicked(syvelinIGui3dButtonProController sender)
    {
        // A click on the handle resets the color to white (hue and saturation 0, brightness 1);
        // the handle moves and listeners are told only if the color actually changed.
        this._hue = this._saturation = 0.0f;
        this._brightness = 1.0f;

        Color color = HSBColor.ToColor(new HSBColor(this._hue, this._saturation, this._brightness, 1.0f));

        if(this._color != color)
        {
            this._color = color;
            this.update_handlers_from_hsb();

            if(this._onColorChangeCallback != null)
                this._onColorChangeCallback(this, this._color);
        }
    }

    private void onHandlerColorMouseUp(syvelinSelectionManager.SelectionData oData)
    {
        // Reports the color when the handle is released, whereas onColorChangeCallback fires
        // during the drag.
        if(this._onMouseUpCallback != null)
            this._onMouseUpCallback(this, this._color);
    }

    private void onHandlerColorDrag(syvelinSelectionManager.SelectionData oData)
    {
        // Reads the handle's current position, measures it from the wheel centre, and pulls it
        // back onto the circle of radius (wheel size - handle size) / 2 if it lies outside.
        Vector3 po = this._colorHandler.item.transform.localPosition;

        Vector3 dir = po - this._colorHandlerOffset;
        Vector3 newDir = dir.normalized;

        float radius = (this._colorMesh.size.x - this._colorHandler.item.size.x) * 0.5f;
        float distance = dir.magnitude;

        if(distance > radius)
        {
            Vector3 clamped = newDir * radius;
            clamped.z = po.z;
            po = clamped + this._colorHandlerOffset;
        }

        po.z = this._colorHandlerZPosition;
        this._colorHandler.item.transform.localPosition = po;

        // a is the direction's y and b its negated x, so (PI + Atan2(a, b)) / 2PI maps a direction
        // to a hue: right gives 1, down 0.25, left 0.5 and up 0.75. update_handlers_from_hsb uses
        // the same mapping in reverse.
        float a = Vector3.Dot(Vector3.up, newDir);
        float b = Vector3.Dot(Vector3.left, newDir);

        this._hue = (Mathf.PI + Mathf.Atan2(a, b)) / (Mathf.PI * 2);
        // Saturation is the unclamped distance from the centre over the radius, so any point at or
        // beyond the rim gives 1 after Clamp; for example, a radius of 0.75 and a distance of
        // 0.375 give 0.5.
        this._saturation = distance / radius;

        this._hue = Mathf.Clamp(this._hue, 0.0f, 1.0f);
        this._saturation = Mathf.Clamp(this._saturation, 0.0f, 1.0f);

        Color color = HSBColor.ToColor(new HSBColor(this._hue, this._saturation, this._brightness, 1.0f));
        // The handle shows the hue and saturation at full brightness, while _color keeps the
        // stored brightness.
        this._colorHandler.item.mesh.color = HSBColor.ToColor(new HSBColor(this._hue, this._saturation, 1.0f, 1.0f));

        if(this._color != color)
        {
            this._color = color;

            if(this._onColorChangeCallback != null)
                this._onColorChangeCallback(this, this._color);
        }
    }

    private void update_handlers_from_hsb()
    {
        Vector3 p = this._colorHandler.item.transform.localPosition;

        // Reverses the drag mapping: the angle is hue * 2PI + PI/2 and the direction is (sin,
        // cos). Hue 0.75 gives angle 2PI and direction (0, 1), straight up, and hue 0.5 gives (-1,
        // 0), left. The offset from the centre is the radius times the saturation.
        float angle = ((this._hue) * (Mathf.PI * 2) + (Mathf.PI / 2));

        Vector3 d = new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), p.z);
        float distance = ((this._colorMesh.size.x - this._colorHandler.item.size.x) * 0.5f);
        
        Vector3 newDir = d * distance * this._saturation;
        p = newDir + this._colorHandlerOffset;
        // The z carried through d is discarded in favour of the fixed handle depth.
        p.z = this._colorHandlerZPosition;
        this._colorHandler.item.transform.localPosition = p;

        // The handle color comes from _color with brightness raised to 1.
        HSBColor color = new HSBColor(this._color);
        color.b = 1.0f;
        this._colorHandler.item.mesh.color = HSBColor.ToColor(color);
    }



    private void onPresetClicked(syvelinIGui3dEveButtonPresetProController sender)
    {
        int id = this._presetsHandler.GetButtonID(sender);

        // A sender not found in the matrix yields -1 and stops here.
        if(id == -1)
        {
            Debug.Log("error");
            return;
        }

        // The preset is applied at full brightness through SetColor, which fires
        // onColorChangeCallback if the color changes; the click callback then receives the preset
        // with the button's shadeAlpha as its brightness.
        HSBColor c = new HSBColor(this._presets[id]);
        c.b = 1.0f;

        this.SetColor(c.ToColor());

        if(this._onColorPresetClickCallback != null)
        {
            c.b = sender.shadeAlpha;
            this._onColorPresetClickCallback(this, id, c.ToColor());
        }
    }

    private void onPresetSave(syvelinIGui3dEveButtonPresetProController sender)
    {
        // A long press stores the current color unless the slot already holds it. The button then
        // shows the color at full brightness and keeps the real brightness in shadeAlpha, which
        // onPresetClicked reads back.
        int id = this._presetsHandler.GetButtonID(sender);

        if(id != -1)
        {
            if(this._presets[id] != this._color)
            {
                this._presets[id] = this._color;

                HSBColor c = new HSBColor(this._presets[id]);
                sender.shadeAlpha = c.b;
                c.b = 1.0f;

                this._presets[id] = this._color;
                sender.item.mesh.color = c.ToColor();

                if(this._onColorPresetChangeCallback != null)
                    this._onColorPresetChangeCallback(this, id, this._presets[id]);
            }
        }
    }

    private void onGfxPreset(syvelinIGui3dEveButtonPresetProController sender, syvelinGui3dEveButtonPresetProController.EGfxState eState)
    {
        int id = this._presetsHandler.GetButtonID(sender);

        if(id == -1)
            return;

        // A selected button takes the skin's selection color, a deselected one returns to its
        // preset at full brightness, and any other state leaves the color as is.
        switch(eState)
        {
            case syvelinGui3dEveButtonPresetProController.EGfxState.Selected:
                sender.item.mesh.color = syvelin.Unity.Gui.System.skin.selectionColor;
                break;

            case syvelinGui3dEveButtonPresetProController.EGfxState.NotSelected:
                HSBColor c = new HSBColor(this._presets[id]);
                c.b = 1.0f;
                sender.item.mesh.color = c.ToColor();
                break;
        }
    }

    public void SetPresetColor(int id, Color color)
    {
        // Ids outside 0 to 11 are ignored. Otherwise the display matches a long-press save, but
        // without firing onColorPresetChangeCallback.
        if(id > -1 && id < this._presets.Length)
        {
            this._presets[id] = color;

            HSBColor c = new HSBColor(this._presets[id]);

            syvelinIGui3dEveButtonPresetProController b = this._presetsHandler.GetButton(id);
            b.shadeAlpha = c.b;

            c.b = 1.0f;
            b.item.mesh.color = c.ToColor();
        }
    }

    public syvelinIGui3dEveButtonPresetProController GetPresetButton(int id)
    {
        return this._presetsHandler.GetButton(id);
    }

    public void SetColor(Color color)
    {
        // The equality check runs before the alpha fix. A zero alpha becomes 1, so (1, 0, 0, 0) is
        // stored as (1, 0, 0, 1). Hue, saturation and brightness are then recomputed and clamped
        // to 0 to 1 before the handle moves.
        if(this._color != color)
        {
            if(color.a == 0.0f)
                color = new Color(color.r, color.g, color.b, 1.0f);

            this._color = color;
            
            HSBColor c = HSBColor.FromColor(this._color);

            this._hue = Mathf.Clamp(c.h, 0.0f, 1.0f);
            this._saturation = Mathf.Clamp(c.s, 0.0f, 1.0f);
            this._brightness = Mathf.Clamp(c.b, 0.0f, 1.0f);
            this.update_handlers_from_hsb();

            if(this._onColorChangeCallback != null)
                this._onColorChangeCallback(this, this._color);
        }
    }

    public void SetHSB(float h, float s, float b)
    {
        // Compares the raw arguments with the stored values, stores the values clamped, and builds
        // _color from the arguments as passed.
        if(h != this._hue || s != this._saturation || b != this._brightness)
        {
            this._hue = Mathf.Clamp(h, 0.0f, 1.0f);
            this._saturation = Mathf.Clamp(s, 0.0f, 1.0f);
            this._brightness = Mathf.Clamp(b, 0.0f, 1.0f);
            
            this._color = new HSBColor(h, s, b).ToColor();
            this.update_handlers_from_hsb();

            if(this._onColorChangeCallback != null)
                this._onColorChangeCallback(this, this._color);
        }
    }
}
