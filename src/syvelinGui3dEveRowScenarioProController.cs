/*
 * Adds a single icon button to a syvelinGui3dEveRowProController row, and each click on it toggles
 * a stored bool. onAwake builds the row, hooks its screen, size, layer and transparency events so
 * the button follows the row, creates the button and ends with SetValue(false). Each click flips
 * the state through SetValue, which also redraws the arrow icon in the selected or normal look,
 * and only after that raises the two callbacks. GetValue reads the state back without touching the
 * display.
 */
using UnityEngine;

//
//  Eve scenario row: a start button at the right of the row; a click turns the scenario over,
//  tells animationStartChangeCallback and then onValueChangeCallback
//
public class syvelinGui3dEveRowScenarioProController : syvelinIGui3dBaseController, syvelinIGui3dEveRowScenarioProController
{
    private MonoBehaviour _behaviour;

    private syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();

    private syvelinIGui3dButtonProController _scenario;

    private bool _scenarioState;
    private float _zHeight;

    private syvelinGui3dEveRowScenarioProEvent _onValueChangeCallback;
    private syvelinGui3dEveRowScenarioProEvent _animationStartChangeCallback;

    public syvelinGui3dEveRowProController baseItemRow { get { return _baseItem; } }

    public syvelinIGui3dItem item { get { return _baseItem.item; } }

    public syvelinIGui3dMeshText text { get { return _baseItem.text; } }

    public float zHeight { get { return _zHeight; } }

    /// <summary>
    /// Exposes the toggle button itself, so callers can reach its item and callbacks directly.
    /// </summary>
    public syvelinIGui3dButtonProController scenario { get { return _scenario; } }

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

    public syvelinGui3dEveRowScenarioProEvent onValueChangeCallback
    {
        get { return _onValueChangeCallback; }
        set { _onValueChangeCallback = value; }
    }

    public syvelinGui3dEveRowScenarioProEvent animationStartChangeCallback
    {
        get { return _animationStartChangeCallback; }
        set { _animationStartChangeCallback = value; }
    }

    public void Update()
    {
        update_presentation();
    }

    public void onAwake(MonoBehaviour behaviour)
    {
        _behaviour = behaviour;
        _baseItem.onAwake(behaviour);
        // A resize or screen change runs the layout again; the handlers read _scenario when they
        // run, so it only has to exist by the time the row raises them.
        _baseItem.item.onScreenChangedCallback += (w, h) => { update_presentation(); };
        _baseItem.item.onLayerChangedCallback += (oObj, previousLayer) => { _scenario.item.layer = oObj.layer; };
        _baseItem.item.onSizeChangedCallback += (oObj, newSize, previousSize) => { update_presentation(); };
        _baseItem.item.onTransparencyCallback += (transparency) => { _scenario.item.transparency = transparency; };

        _zHeight = -0.001f;
        _scenario = syvelin.Unity.Gui.System.CreateButton(_baseItem.item, string.Empty, _zHeight);
        _scenario.item.name = "_scenario";
        _scenario.onClickedCallback += (sender) =>
        {
            // SetValue runs before both callbacks, so both handlers see the new state, and the
            // animation callback always runs before onValueChangeCallback.
            SetValue(!_scenarioState);
            if (_animationStartChangeCallback != null) _animationStartChangeCallback(this);
            if (_onValueChangeCallback != null) _onValueChangeCallback(this);
        };
        // The initial state is off, with the normal arrow icon and a white tint.
        SetValue(false);
    }

    public void onDestroy()
    {
        _baseItem.onDestroy();
    }

    private void update_presentation()
    {
        Vector3 controllersize = _baseItem.item.size;
        // The button side is half of CalculateHeightRow(0). With that at 0.2, a row width of 2 and
        // a row height of 0.2, the button is 0.1 wide and sits at x = 2 - 0.15 = 1.85, y = -0.1 +
        // 0.05 = -0.05.
        _scenario.item.size = new Vector3(msUtility.CalculateHeightRow(0) / 2, msUtility.CalculateHeightRow(0) / 2, 0.0f);
        _scenario.item.transform.localPosition = new Vector3(controllersize.x - _scenario.item.size.x * 1.5f, -controllersize.y / 2 + _scenario.item.size.y / 2, _zHeight);
        _scenario.Update();
    }

    public void SetValue(bool Newvalue)
    {
        _scenarioState = Newvalue;
        // On picks the selected atlas and selection color, off picks the normal atlas and white;
        // the "arrow" entry's x,y go to textureSize and z,w go to textureOffset.
        syvelinGui3dAtlas _icons = Newvalue ? syvelin.Unity.Gui.System.skin.eveIconsSelected : syvelin.Unity.Gui.System.skin.eveIcons;
        Vector4 transformUV = _icons.Get("arrow");
        _scenario.item.mesh.texture = _icons.texture;
        _scenario.item.mesh.textureSize = new Vector2(transformUV.x, transformUV.y);
        _scenario.item.mesh.textureOffset = new Vector2(transformUV.z, transformUV.w);
        _scenario.item.mesh.color = Newvalue ? syvelin.Unity.Gui.System.skin.eveSelectionColor : Color.white;
    }

    public bool GetValue()
    {
        // Returns only the flag stored by SetValue.
        return _scenarioState;
    }
}
