/*
 * Provides a row that holds a slider. The MonoBehaviour creates its controller on construction,
 * starts it in Awake with itself as host, and forwards OnDestroy to it. The controller starts the
 * base row, hooks the row item's screen and size events, and creates a slider parented to the row
 * item with no texture and a fully clear colour. Every Update and each screen or size change rerun
 * update_presentation, which keeps the slider on the right half of the row.
 */
using UnityEngine;

public class syvelinGui3dEveRowSliderPro : MonoBehaviour
{
    //Eve RowSlider
    private syvelinGui3dEveRowSliderProController _controller = new syvelinGui3dEveRowSliderProController();

    public syvelinIGui3dEveRowSliderProController syvelinController { get { return _controller; } }

    //Behaviour Functions
    private void Awake()
    {
        // Turns off Unity's OnGUI layout pass for this component.
        useGUILayout = false;
        _controller.onAwake(this);
    }
    private void OnDestroy() { _controller.onDestroy(); }
}

public class syvelinGui3dEveRowSliderProController : syvelinIGui3dBaseController, syvelinIGui3dEveRowSliderProController
{
    private syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();

    private MonoBehaviour _behaviour;
    private syvelinIGui3dSliderProController oSlider;

    private float _zHeight;
    private bool _switchState;
    private syvelinGui3dEveRowSliderProEvent _onValueChangeCallback;
    private syvelinGui3dEveRowProEvent _onClickedCallback;

    //Accessors
    public syvelinIGui3dSliderProController slider { get { return oSlider; } }
    public syvelinGui3dEveRowProController baseItemRow { get { return _baseItem; } }
    public syvelinIGui3dItem item { get { return _baseItem.item; } }
    public syvelinIGui3dMeshText text { get { return _baseItem.text; } }

    public float zHeight { get { return _zHeight; } }
    public bool isFeedbackBarVisible { get { return _baseItem.isFeedbackBarVisible; } set { _baseItem.isFeedbackBarVisible = value; } }
    public bool isArrowSubMenuVisible { get { return _baseItem.isArrowSubMenuVisible; } set { _baseItem.isArrowSubMenuVisible = value; } }

    public syvelinGui3dEveRowSliderProEvent onValueChangeCallback { get { return _onValueChangeCallback; } set { _onValueChangeCallback = value; } }
    public syvelinGui3dEveRowProEvent onClickedCallback { get { return _baseItem.onClickedCallback; } set { _baseItem.onClickedCallback = value; } }

    public void Update()
    {
        update_presentation();
    }

    public void onAwake(MonoBehaviour behaviour)
    {
        _behaviour = behaviour;
        GameObject oObj = _behaviour.gameObject;

        _baseItem.onAwake(behaviour);
        _baseItem.item.onScreenChangedCallback += onScreenChanged;
        _baseItem.item.onLayerChangedCallback += onLayerChanged;
        _baseItem.item.onSizeChangedCallback += onSizeChanged;
        _baseItem.item.onTransparencyCallback += onTransparencyChanged;

        Vector3 oOffset = new Vector3(0f, 0f, -(0.001f));

        oSlider = syvelin.Unity.Gui.System.CreateSlider();
        oSlider.item.transform.parent = _baseItem.item.transform;
        oSlider.item.mesh.texture = null;
        oSlider.item.mesh.color = new Color(0, 0, 0, 0);

        _zHeight = oOffset.z;
    }

    public void onDestroy()
    {
        _baseItem.onDestroy();
    }

    private void onScreenChanged(float w, float h) { update_presentation(); }
    /// <summary>
    /// Layer and transparency changes are passed on to the slider.
    /// </summary>
    private void onLayerChanged(GameObject oObj, int previousLayer) { oSlider.item.layer = oObj.layer; }
    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize) { update_presentation(); }
    private void onTransparencyChanged(float transparency) { oSlider.item.transparency = transparency; }

    private void update_presentation()
    {
        Vector3 size = _baseItem.item.size;

        // The width is half the row and the height 90% of CalculateHeightRow(0); a row 2 by 0.3
        // with a row height of 0.2 gives a slider 1 by 0.18.
        oSlider.item.size = new Vector3(_baseItem.item.size.x / 2, msUtility.CalculateHeightRow(0f) * 0.9f, _baseItem.item.size.z);
        // x starts at the row's middle, and y is -(row height - slider height) / 2, so -(0.3 -
        // 0.18) / 2 = -0.06 in the example.
        oSlider.item.transform.localPosition = new Vector3(_baseItem.item.size.x / 2, -(_baseItem.item.size.y - oSlider.item.size.y) / 2, oSlider.item.transform.localPosition.z);
    }
}
