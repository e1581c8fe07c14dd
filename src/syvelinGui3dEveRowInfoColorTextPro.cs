/*
 * Builds a row that shows a right-aligned text value at its right end, next to the standard row's
 * label. The MonoBehaviour forwards Awake and OnDestroy to the controller. The controller builds
 * the wrapped row, adds a second text mesh under the row's object, and subscribes to the item's
 * events so that text follows the row's layer, transparency and size. Callers change the value's
 * wording and colour through SetText and SetColor.
 */
using UnityEngine;

using syvelin.Unity.Gui;

/// <summary>
/// Thin Unity shell: the controller is created together with the component and exposed through
/// syvelinController as the interface.
/// </summary>
[System.Serializable]
public class syvelinGui3dEveRowInfoColorTextPro : MonoBehaviour
{
    //============================================FIELDS============================================
    private syvelinGui3dEveRowInfoColorTextProController _controller = new syvelinGui3dEveRowInfoColorTextProController();
    //============================================PROPERTIES============================================
    public syvelinIGui3dEveRowInfoColorTextProController syvelinController
    {
        get { return _controller; }
    }

    //============================================NATIVE METHODS============================================
    void Awake()
    {
        useGUILayout = false;
        _controller.onAwake(this);
    }

    void OnDestroy()
    {
        _controller.onDestroy();
    }

}

public class syvelinGui3dEveRowInfoColorTextProController : syvelinIGui3dBaseController, syvelinIGui3dEveRowInfoColorTextProController
{
    //============================================FIELDS============================================
    private MonoBehaviour _behaviour;
    /// <summary>
    /// The wrapped standard row supplies the item, the left label and the visibility flags that the
    /// properties below forward to.
    /// </summary>
    private syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();
    /// <summary>
    /// The right-hand value text is created in onAwake and released with Term in onDestroy.
    /// </summary>
    private syvelinGui3dMeshText _infoColorText;
    private float _zHeight;

    private syvelinGui3dEveRowInfoColorTextProEvent _onValueChangeCallback;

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
    public float zHeight
    {
        get { return _zHeight; }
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

    public syvelinGui3dEveRowInfoColorTextProEvent onValueChangeCallback
    {
        get { return _onValueChangeCallback; }
        set { _onValueChangeCallback = value; }
    }

    //============================================MAIN METHODS============================================
    public void Update()
    {
        update_presentation();
    }

    /// <summary>
    /// Must run once, from Awake, before any layout or event. The wrapped row is built first
    /// because the handlers attach to its item.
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
        Vector3 oOffset = new Vector3(0.0f, 0.0f, -0.001f);
        // The value text starts as "textInfoColor1" and uses the skin's text colour until SetText
        // or SetColor change it.
        _infoColorText = new syvelinGui3dMeshText();
        _infoColorText.Init();
        _infoColorText.gameObject.name = "infoColorText";
        _infoColorText.text = "textInfoColor1";
        _infoColorText.color = syvelinGui3dSystem.skin.textColor;
        _infoColorText.transform.parent = oGameObject.transform;
        _infoColorText.transform.localPosition = oOffset;
        // With a right anchor, the offset set in update_presentation fixes where the text ends, so
        // longer text grows to the left.
        _infoColorText.anchor = TextAnchor.MiddleRight;
        _infoColorText.Update();
        //
        _zHeight = oOffset.z;
    }

    public void onDestroy()
    {
        // Releases the wrapped row and then the value text, which the wrapped row's onDestroy does
        // not terminate.
        _baseItem.onDestroy();
        //
        _infoColorText.Term();
    }

    //============================================SYSTEM EVENT METHODS============================================
    private void onScreenChanged(float width, float height)
    {
        update_presentation();
    }

    private void onLayerChanged(GameObject oObj, int previousLayer)
    {
        _infoColorText.gameObject.layer = oObj.layer;
    }

    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        update_presentation();
    }

    private void onTransparencyChanged(float transparency)
    {
        _infoColorText.transparency = transparency;
    }

    //============================================CLASS METHODS============================================
    private void update_presentation()
    {
        // Uses the same font ratio as the row's label, 0.3 of the row height, and ends the text a
        // quarter of the row height before the row's right end. Example: a 4 x 1 row with a row
        // height of 0.8 gives a font size of 0.24 and an offset of (3.8, -0.5, z).
        Vector3 oSize = _baseItem.item.size;
        //
        _infoColorText.fontSize = msUtility.CalculateHeightRow(0.0f) * 0.3f;
        _infoColorText.offset = new Vector3(oSize.x - (msUtility.CalculateHeightRow(0.0f) / 4.0f), oSize.y / -2.0f, oSize.z);
        _infoColorText.Update();
    }

    /// <summary>
    /// Calls Update after the change so the new colour is applied to the text mesh right away.
    /// </summary>
    public void SetColor(Color newColor)
    {
        _infoColorText.color = newColor;
        _infoColorText.Update();
    }

    /// <summary>
    /// Calls Update after the change so the new text is laid out right away.
    /// </summary>
    public void SetText(string newText)
    {
        _infoColorText.text = newText;
        _infoColorText.Update();
    }

}
