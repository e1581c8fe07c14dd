/*
 * Builds a row that pairs the standard row (label, feedback bar, submenu arrow and edge line) with
 * a drop-down control in its right half. The MonoBehaviour only forwards Awake and OnDestroy to
 * the controller, which holds all state. The controller first lets the wrapped row build itself,
 * then subscribes to that same item's screen, layer, size and transparency events so the drop-down
 * follows the row. Layout is recomputed in update_presentation when the screen or the row size
 * changes, or when Update is called.
 */
using UnityEngine;

using syvelin.Unity.Gui;

/// <summary>
/// Thin Unity shell: the controller is created together with the component, and callers reach it
/// through syvelinController, which is typed as the interface.
/// </summary>
[System.Serializable]
public class syvelinGui3dEveRowDropDownPro : MonoBehaviour
{
    //============================================FIELDS============================================
    private syvelinGui3dEveRowDropDownProController _controller = new syvelinGui3dEveRowDropDownProController();
    //============================================PROPERTIES============================================
    public syvelinIGui3dEveRowDropDownProController syvelinController
    {
        get { return _controller; }
    }

    //============================================NATIVE METHODS============================================
    void Awake()
    {
        // Turns off Unity's OnGUI layout pass for this component, since the row is drawn with
        // meshes rather than immediate-mode GUI.
        useGUILayout = false;
        _controller.onAwake(this);
    }

    void OnDestroy()
    {
        _controller.onDestroy();
    }

}

public class syvelinGui3dEveRowDropDownProController : syvelinIGui3dBaseController, syvelinIGui3dEveRowDropDownProController
{
    //============================================FIELDS============================================
    private MonoBehaviour _behaviour;
    /// <summary>
    /// The wrapped standard row supplies the item, label and visibility flags, and most properties
    /// below only forward to it.
    /// </summary>
    private syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();
    private syvelinIGui3dDropDownProController _dropDown;
    private float _zHeight;
    private bool _switchState = false;

    private syvelinGui3dEveRowProEvent _onClickedCallback;

    public syvelinGui3dEveRowProController baseItemRow
    {
        get { return _baseItem; }
    }
    public syvelinIGui3dItem item
    {
        get { return _baseItem.item; }
    }
    public syvelinIGui3dMeshText text
    {
        get { return _baseItem.text; }
    }

    public syvelinIGui3dDropDownProController dropDown
    {
        get { return _dropDown; }
    }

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
    public float zHeight
    {
        get { return _zHeight; }
    }

    /// <summary>
    /// Reads and writes the wrapped row's callback, so a click is raised by the row's own area
    /// check and not by this class.
    /// </summary>
    public syvelinGui3dEveRowProEvent onClickedCallback
    {
        get { return _baseItem.onClickedCallback; }
        set { _baseItem.onClickedCallback = value; }
    }

    //============================================MAIN METHODS============================================
    public void Update()
    {
        update_presentation();
    }

    /// <summary>
    /// Must run once, from Awake, before Update or any event. The wrapped row is built first
    /// because its item must exist before these handlers are added to it. The wrapped row keeps its
    /// own handlers on the same events, so both sets run on every change.
    /// </summary>
    public void onAwake(MonoBehaviour behaviour)
    {
        _behaviour = behaviour;
        GameObject oGameObject = _behaviour.gameObject;
        //
        _baseItem.onAwake(behaviour);
        _baseItem.item.onScreenChangedCallback += onScreenChanged;
        _baseItem.item.onLayerChangedCallback += onLayerChanged;
        _baseItem.item.onSizeChangedCallback += onSizeChanged;
        _baseItem.item.onTransparencyCallback += onTransparencyChanged;
        //
        _baseItem.overflowScale = new Vector3(0.45f, 1f);
        //
        Vector3 oOffset = new Vector3(0.0f, 0.0f, -0.001f);
        // The drop-down is parented under this row so it moves with it. It keeps its own x and y
        // and is offset by -0.001 in z from the row.
        _dropDown = syvelin.Unity.Gui.System.CreateDropDown();
        _dropDown.item.gameObject.transform.parent = oGameObject.transform;

        _dropDown.item.gameObject.transform.localPosition = new Vector3(_dropDown.item.gameObject.transform.localPosition.x, _dropDown.item.gameObject.transform.localPosition.y, oOffset.z);
        // Clears the drop-down's background texture and uses the normal item style.
        _dropDown.item.mesh.texture = null;
        _dropDown.eVisualItemsStyle = syvelinGui3dDropDownProController.EVisualItemsStyle.Normal;
        //
        _zHeight = oOffset.z;
    }

    public void onDestroy()
    {
        _baseItem.onDestroy();
    }

    //============================================SYSTEM EVENT METHODS============================================
    private void onScreenChanged(float width, float height)
    {
        update_presentation();
    }

    /// <summary>
    /// Keeps the drop-down on the row's layer, so layer-filtered cameras and raycasts treat both
    /// the same.
    /// </summary>
    private void onLayerChanged(GameObject oObj, int previousLayer)
    {
        _dropDown.item.layer = oObj.layer;
    }

    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        update_presentation();
    }

    private void onTransparencyChanged(float transparency)
    {
        _dropDown.item.transparency = transparency;
    }

    //============================================CLASS METHODS============================================
    private void update_presentation()
    {
        // Sizes and places the drop-down from the row size and the row height returned by
        // msUtility.CalculateHeightRow. Example: a 4 x 1 row with a row height of 0.8 gives a 1.8
        // x 0.5 drop-down at local x 4 - 1.8 - 0.2 = 2.0 and y -0.5 + 0.25 = -0.25.
        Vector3 oSize = _baseItem.item.size;
            //
        _dropDown.item.size = new Vector3(oSize.x * 0.06f, oSize.x * 0.06f, 0);
        // The font size is 0.3 of the row height, the same ratio the row's own label uses.
        _dropDown.text.fontSize = msUtility.CalculateHeightRow(0.0f) * 0.3f;
        _dropDown.text.Update();
        //
        Vector3 oPos = _dropDown.item.gameObject.transform.localPosition;
        float newWidth = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0.0f);
        // The width is half the row less a quarter of the row height, and the height is half the
        // row.
        _dropDown.item.size = new Vector3((oSize.x / 2.0f - msUtility.CalculateHeightRow(0.0f) / 4.0f), (oSize.y / 2.0f), 0);
        _dropDown.item.gameObject.transform.localPosition = new Vector3(oSize.x - _dropDown.item.size.x - (msUtility.CalculateHeightRow(0.0f) / 4.0f), oSize.y / -2.0f + _dropDown.item.size.y / 2.0f, oPos.z);
    }

}
