/*
 * Builds a temperature row on a non-interactive button that serves as a coloured background and
 * holds a left-aligned label. On wake it adds a slider, a right-aligned value text and a line
 * chart as children of the base item. Slider changes rewrite the value text in °C, or convert it
 * to °F when msUtility.UseFahrenheit is set. Screen and size events and every Update rerun
 * update_presentation, which sizes the slider from the label width and redraws the line. Layer and
 * transparency changes are copied to the children.
 */
using UnityEngine;
using syvelin.core.Extensions;

public class syvelinGui3dEveChronothermostatSliderProController : syvelinIGui3dBaseController, syvelinIGui3dEveChronothermostatSliderProController
{
    syvelinIGui3dSliderProController slider;
    /// <summary>
    /// Background and label holder; its item is the parent of every child created here.
    /// </summary>
    private syvelinGui3dButtonProController _base = new syvelinGui3dButtonProController();

    #region Lines
    private syvelinGui3dMeshChart _lines = null;
    private Vector3[] _linesPoints = new Vector3[2];
    private Color[] _linesColors = new Color[2];
    private syvelinGui3dMeshText _textValue;
    #endregion
    
    private float _zHeight;
    /// <summary>
    /// Starts at -1 until a caller assigns an id; this class only stores it.
    /// </summary>
    private int _sliderID = -1;

    public syvelinIGui3dSliderProController Slider => slider;

    public int sliderID
    {
        get { return _sliderID; }
        set { _sliderID = value; }
    }
        
    public syvelinIGui3dItem item => _base.item;

    public syvelinIGui3dMeshText text => _base.text;

    public float zHeight => _base.zHeight + _zHeight;

    public string label
    {
        get { return _base.text.text; }
        set { _base.text.text = value; }
    }

    public void Update()
    {
        _base.Update();
        update_presentation();
    }
    
    public void onAwake(MonoBehaviour behaviour)
    {
        _base.onAwake(behaviour);
        _base.item.onScreenChangedCallback += onScreenChanged;
        _base.item.onLayerChangedCallback += onLayerChanged;
        _base.item.onSizeChangedCallback += onSizeChanged;
        _base.item.onTransparencyCallback += onTransparencyChanged;
        // Label font is 0.3 of a row height; update_presentation sets the same size again on every
        // layout.
        _base.text.fontSize = msUtility.CalculateHeightRow(0)* 0.3f;
        _base.text.Update();
        _base.onGfxStateCallback = delegate(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)  {};
        _base.item.isInteractive = false;
        _base.item.mesh.color = syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
        _base.item.mesh.texture = null;
        _base.item.mesh.Update();
        Vector3 _position = Vector3.zero;
        // Children sit 0.001 back in z from the base's own height.
        _position.z = _base.zHeight + (-0.001f);
        
        slider = syvelin.Unity.Gui.System.CreateSlider();
        slider.item.transform.parent = _base.item.transform;
        slider.text.text = string.Empty;
        
        _textValue = new syvelinGui3dMeshText();
        _textValue.Init();
        _textValue.transform.parent = _base.item.transform;
        _textValue.gameObject.name = "_textValue";
        _textValue.color = syvelin.Unity.Gui.System.skin.eveSelectionColor;
        _textValue.transform.localPosition = _position;
        _textValue.anchor = TextAnchor.MiddleRight;
        _textValue.overflow = false;
        _textValue.Update();

        // Each change rewrites the value text with its unit and rebuilds the text mesh so the new
        // string shows.
        slider.onChangeCallback = delegate(syvelinIGui3dSliderProController sender)
        {
        	if(msUtility.UseFahrenheit)
        		_textValue.text = msUtility.temperatureUnit(sender.value).ToString() +"" + "°F";
        	else
        		_textValue.text = sender.value.ToString() + "°C";

            _textValue.Update();
        };       
        // Starts the slider halfway along its track.
        slider.SetPosition(0.5f);
        slider.onChangeCallback(slider);
        slider.text.Update();
        
        _lines = new syvelinGui3dMeshChart();
        _lines.Init();
        _lines.gameObject.name = "_lines";
        _lines.gameObject.transform.parent = _base.item.transform;
        _lines.gameObject.transform.localPosition = _position;
        // The chart is turned 90° about z, so the points set in update_presentation lie in this
        // rotated space.
        _lines.gameObject.transform.Rotate(0f, 0f, 90f);
        _lines.eType = EChartType.MixedLine;
        _lines.color = Color.black;
        // Both line points start at the origin and both colours are white until the first layout;
        // the chart's own colour is black.
        for (int n = 0; n < _linesColors.Length; n++)
        {
            _linesColors[n] = Color.white; _linesPoints[n] = Vector3.zero;
        }
    }
    
    public void onDestroy()
    {
        // Terminates the value text and chart created here, and also the base.
        _textValue.Term();
        _base.onDestroy();

        _lines.Term();
    }
    
    private void onScreenChanged(float w, float h)
    {
        this.update_presentation();
    }
    
    private void onLayerChanged(GameObject oObj, int previousLayer)
    {
        // The new layer goes to the value text, the chart, the base item and the slider item.
        _textValue.gameObject.layer = _lines.gameObject.layer = _base.item.layer = slider.item.layer = _base.item.layer = oObj.layer;
    }
    
    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        this.update_presentation();
    }
    
    private void onTransparencyChanged(float transparency)
    {
        _textValue.transparency = _lines.transparency = slider.item.transparency = transparency;
    }
    
    /// <summary>
    /// Layout is driven by the label's text width w. The slider is the base width minus 4w wide,
    /// starts at x = w and keeps the base height, so its y offset works out to 0. Example: a base
    /// 10 wide with w = 1 gives a slider 6 wide running from x 1 to 7. The label is shifted right
    /// by w/4 and the value text left by w/4, both measured from the label.
    /// </summary>
    private void update_presentation()
    {
        _textValue.containerSize = _base.item.size;
        _textValue.anchor = TextAnchor.MiddleRight;
        _textValue.fontSize = msUtility.CalculateHeightRow(0)* 0.3f;
        _textValue.offset = new Vector3(-_base.text.textBounds.size.x/4, 0);
        _textValue.Update();

        _base.text.anchor = TextAnchor.MiddleLeft;
        _base.text.fontSize = msUtility.CalculateHeightRow(0)* 0.3f;
        _base.text.offset = new Vector3(_base.text.textBounds.size.x/4, 0);
        _base.text.Update();

        slider.item.size = new Vector3(_base.item.size.x - _base.text.textBounds.size.x*4, _base.item.size.y, _base.item.size.z);
        slider.item.transform.localPosition = new Vector3(_base.text.textBounds.size.x, -(_base.item.size.y - slider.item.size.y), slider.item.transform.localPosition.z);
        // The line runs from 0 to the base width at y 0, in the chart's rotated space.
        _linesPoints[0].x = 0.0f;
        _linesPoints[0].y = 0.0f;
        _linesPoints[1].x = _base.item.size.x;
        _linesPoints[1].y = 0.0f;
        _lines.SetMixedLine(_linesPoints, _linesColors);
        _lines.Update();
    }
}
