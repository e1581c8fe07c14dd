/*
 * Builds a row that shows a small square colour swatch near its right end, beside the standard
 * row's label. The MonoBehaviour forwards Awake and OnDestroy to the controller. The controller
 * builds the wrapped row, creates the swatch mesh under the row item, and subscribes to the item's
 * events so the swatch follows the row's layer and transparency. The swatch is laid out again when
 * the screen or row size changes, and callers tint it through SetColor.
 */
using UnityEngine;

using syvelin.Unity.Gui;

/// <summary>
/// Thin Unity shell: the controller is created together with the component and exposed through
/// syvelinController as the interface.
/// </summary>
[System.Serializable]
public class syvelinGui3dEveRowInfoColorPro : MonoBehaviour
{
    //============================================FIELDS============================================
    private syvelinGui3dEveRowInfoColorProController _controller = new syvelinGui3dEveRowInfoColorProController();
    //============================================PROPERTIES============================================
    public syvelinIGui3dEveRowInfoColorProController syvelinController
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

public class syvelinGui3dEveRowInfoColorProController : syvelinIGui3dBaseController, syvelinIGui3dEveRowInfoColorProController
{
    //============================================FIELDS============================================
    private MonoBehaviour _behaviour;
    /// <summary>
    /// The wrapped standard row supplies the item, label and visibility flags that the properties
    /// below forward to.
    /// </summary>
    private syvelinGui3dEveRowProController _baseItem = new syvelinGui3dEveRowProController();
    /// <summary>
    /// The swatch mesh lives on its own child object named _infoColor. It is created in onAwake and
    /// released with Term in onDestroy.
    /// </summary>
    private syvelinGui3dMesh _infoColor;
    private float _zHeight;

    private syvelinGui3dEveRowInfoColorProEvent _onValueChangeCallback;

    private Color color0 = Color.white;
    private Color color1 = Color.white;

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

    public syvelinGui3dEveRowInfoColorProEvent onValueChangeCallback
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
    /// because the swatch is parented under its item and the handlers attach to that item.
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
        // The swatch object sits under the item, offset by -0.001 in z, and zHeight later reports
        // that offset.
        GameObject oInfoColorGameObject = new GameObject("_infoColor");
        oInfoColorGameObject.transform.parent = item.transform;
        oInfoColorGameObject.transform.localPosition = oOffset;

        _infoColor = new syvelinGui3dMesh();
        _infoColor.Init(oInfoColorGameObject);
        // Takes the "square" region of the skin's eveIcons atlas. Get returns a Vector4 whose x,y
        // become the UV size and whose z,w become the UV offset.
        _infoColor.texture =  syvelin.Unity.Gui.System.skin.eveIcons.texture;
        Vector4 transformUV = syvelin.Unity.Gui.System.skin.eveIcons.Get("square");
        _infoColor.textureSize = new Vector2(transformUV.x, transformUV.y);
        _infoColor.textureOffset = new Vector2(transformUV.z, transformUV.w);
        _infoColor.color = Color.white;
        // Starts at the item's size, but update_presentation replaces it.
        _infoColor.size = item.size;
        _infoColor.Update();
        //
        _zHeight = oOffset.z;
    }

    /// <summary>
    /// Releases the wrapped row and then the swatch. The swatch must be released here because the
    /// wrapped row's onDestroy only terminates its own parts.
    /// </summary>
    public void onDestroy()
    {
        _baseItem.onDestroy();
        //
        _infoColor.Term();
    }

    //============================================SYSTEM EVENT METHODS============================================
    private void onScreenChanged(float width, float height)
    {
        update_presentation();
    }

    private void onLayerChanged(GameObject oObj, int previousLayer)
    {
        // Keeps the swatch on the row's layer so both are rendered and hit-tested alike.
        _infoColor.gameObject.layer = oObj.layer;
    }

    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        update_presentation();
    }

    private void onTransparencyChanged(float transparency)
    {
        _infoColor.transparency = transparency;
    }

    //============================================CLASS METHODS============================================
    private void update_presentation()
    {
        // Makes the swatch a square with sides of half the row height and places it near the right
        // end, aligned to the bottom. Example: a 4 x 1 row with a row height of 0.8 gives a side
        // of 0.4, x = 4 - 0.4 - 0.2 = 3.4 and y = -0.5 + 0.2 = -0.3. The gap left at the right end
        // is half the swatch's side.
        Vector3 oSize = _baseItem.item.size;
        //
        _infoColor.size = new Vector3(oSize.x * 0.06f, oSize.x * 0.06f, 0);
        //
        Vector3 oPos = _infoColor.gameObject.transform.localPosition;
        float newWidth = syvelin.Unity.Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0.0f);
        _infoColor.size = new Vector3(msUtility.CalculateHeightRow(0.0f) / 2, msUtility.CalculateHeightRow(0.0f) / 2, 0);
        _infoColor.gameObject.transform.localPosition = new Vector3(oSize.x - _infoColor.size.x - (_infoColor.size.x * 0.5f), oSize.y / -2.0f + _infoColor.size.y / 2.0f, oPos.z);
        //
        _infoColor.Update();
    }

    /// <summary>
    /// Tints the swatch, which starts white. The skin's square icon is drawn in this colour.
    /// </summary>
    public void SetColor(Color newColor)
    {
        _infoColor.color = newColor;
    }

}
