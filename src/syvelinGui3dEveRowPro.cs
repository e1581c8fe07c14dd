/*
 * Builds the base row that the other row types wrap: a background item with a left-anchored label,
 * a thin feedback bar, a submenu arrow and an edge line, each a mesh under the row's object. The
 * MonoBehaviour forwards Awake and OnDestroy to the controller. The controller creates every part
 * in onAwake, recomputes layout on screen and size changes, and copies layer and transparency to
 * all parts. Clicks on the item become onClickedCallback only when they land inside the left share
 * of the row set by PercentualAreaRegion.
 */
using UnityEngine;

using syvelin.Unity.Gui;

/// <summary>
/// Thin Unity shell: the controller is created together with the component and exposed through
/// syvelinController as the interface.
/// </summary>
[System.Serializable]
public class syvelinGui3dEveRowPro : MonoBehaviour
{
    //============================================FIELDS============================================
    private syvelinGui3dEveRowProController _controller = new syvelinGui3dEveRowProController();
    //============================================PROPERTIES============================================
    public syvelinIGui3dEveRowProController syvelinController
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

public class syvelinGui3dEveRowProController : syvelinIGui3dBaseController, syvelinIGui3dEveRowProController
{
    //============================================FIELDS============================================
    private MonoBehaviour _behaviour;
    /// <summary>
    /// The item owns the row's GameObject, its collider and its selection callbacks, and every
    /// other part is parented under it.
    /// </summary>
    private syvelinGui3dItem _baseItem;
    private syvelinGui3dMeshText _textItem;
    private syvelinGui3dMesh _feedbackBar;
    private syvelinGui3dMesh _arrowSubMenu;
    private syvelinGui3dMeshChart _lines;
    private float _zHeight;
    //
    private Vector3[] _linesPoints = new Vector3[2];
    private Color[] _linesColors = new Color[2];
    //
    /// <summary>
    /// Porcentaje de la superficie del control que disparar el evento del control
    /// </summary>
    private float _percentualAreaRegion = 50.0f;
    //
    private syvelinGui3dEveRowProEvent _onClickedCallback;

    /// <summary>
    /// Setting this runs the text's Update, so the new overflow scale takes effect at once.
    /// </summary>
    public Vector3 overflowScale
    {
        get { return _textItem.overflowScale; }
        set
        {
            _textItem.overflowScale = value;
            _textItem.Update();
        }
    }

    public syvelinIGui3dItem item
    {
        get { return _baseItem; }
    }
    public syvelinIGui3dMeshText text
    {
        get { return _textItem; }
    }
    public float zHeight
    {
        get { return _zHeight; }
    }

    /// <summary>
    /// Unlike overflowScale, this setter makes no Update call on the text.
    /// </summary>
    public string label
    {
        get { return _textItem.text; }
        set { _textItem.text = value; }
    }

    /// <summary>
    /// Visibility is the part's activeSelf, and onAwake deactivates both the feedback bar and the
    /// arrow, so they start hidden.
    /// </summary>
    public bool isFeedbackBarVisible
    {
        get { return _feedbackBar.gameObject.activeSelf; }
        set { _feedbackBar.gameObject.SetActive(value); }
    }

    public bool isArrowSubMenuVisible
    {
        get { return _arrowSubMenu.gameObject.activeSelf; }
        set { _arrowSubMenu.gameObject.SetActive(value); }
    }

    /// <summary>
    /// This is the share of the row's width, counted from the left, in which a click raises
    /// onClickedCallback. With a value of 0 or less, or above 100, every click is ignored.
    /// </summary>
    public float PercentualAreaRegion
    {
        get { return _percentualAreaRegion; }
        set { _percentualAreaRegion = value; }
    }

    public syvelinGui3dEveRowProEvent onClickedCallback
    {
        get { return _onClickedCallback; }
        set { _onClickedCallback = value; }
    }

    //============================================MAIN METHODS============================================
    public void Update()
    {
        update_presentation();
    }

    /// <summary>
    /// Must run once, from Awake, before any layout or event, because update_presentation and every
    /// handler use the parts created here.
    /// </summary>
    public void onAwake(MonoBehaviour behaviour)
    {
        _behaviour = behaviour;
        GameObject oGameObject = _behaviour.gameObject;
        //
        _baseItem = new syvelinGui3dItem();
        _baseItem.Init(oGameObject, oGameObject.GetComponent<BoxCollider>(), this);
        _baseItem.onScreenChangedCallback += onScreenChanged;
        _baseItem.onLayerChangedCallback += onLayerChanged;
        _baseItem.onSizeChangedCallback += onSizeChanged;
        _baseItem.onTransparencyCallback += onTransparencyChanged;
        // Clicks arrive through the item's selection callbacks and are filtered in onClicked.
        _baseItem.selectionCallbacks.onClickedCallback += onClicked;
        //
        _baseItem.mesh.color = syvelinGui3dSystem.skin.backgroundColor;
        _baseItem.mesh.texture = syvelinGui3dSystem.skin.eveBackgroundTexture;
        //
        Vector3 oOffset = new Vector3(0.0f, 0.0f, -0.007f);
        _textItem = new syvelinGui3dMeshText();
        _textItem.Init();
        _textItem.gameObject.name = "_textItem";
        _textItem.text = "test";
        _textItem.color = syvelinGui3dSystem.skin.textColor;
        _textItem.transform.parent = oGameObject.transform;
        _textItem.transform.localPosition = oOffset;
        _textItem.anchor = TextAnchor.MiddleLeft;
        // The label adds new lines instead of overflowing. The 0.5 overflow scale is the default,
        // which wrapping rows narrow.
        _textItem.overflow = false;
        _textItem.overflowScale = new Vector3(0.5f, 1);
        _textItem.eOverflow = syvelinGui3dMeshText.EOverFlow.AddNewLine;
        //
        GameObject oFeedbackBarGameObject = new GameObject("_feedbackBar");
        oFeedbackBarGameObject.transform.parent = item.transform;
        oFeedbackBarGameObject.transform.localPosition = oOffset;

        _feedbackBar = new syvelinGui3dMesh();
        _feedbackBar.Init(oFeedbackBarGameObject);
        _feedbackBar.color = syvelin.Unity.Gui.System.skin.eveFeedbackColor;
        _feedbackBar.size = item.size;
        _feedbackBar.gameObject.SetActive(false);
        _feedbackBar.Update();
        //
        GameObject oArrowSubMenuGameObject = new GameObject("_arrowSubMenu");
        oArrowSubMenuGameObject.transform.parent = item.transform;
        oArrowSubMenuGameObject.transform.localPosition = oOffset;

        _arrowSubMenu = new syvelinGui3dMesh();
        _arrowSubMenu.Init(oArrowSubMenuGameObject);
        _arrowSubMenu.color = Color.white;
        _arrowSubMenu.texture = syvelin.Unity.Gui.System.skin.icons.texture;
        Vector4 transformUV = syvelin.Unity.Gui.System.skin.icons.Get("arrow_right");
        _arrowSubMenu.textureSize = new Vector2(transformUV.x, transformUV.y);
        _arrowSubMenu.textureOffset = new Vector2(transformUV.z, transformUV.w);
        _arrowSubMenu.size = item.size;
        _arrowSubMenu.gameObject.SetActive(false);
        _arrowSubMenu.Update();
        //
        _lines = new syvelinGui3dMeshChart();
        _lines.Init();
        _lines.gameObject.name = "_lines";
        _lines.gameObject.transform.parent = oGameObject.transform;
        _lines.gameObject.transform.localPosition = oOffset;
        // The chart is turned 90 degrees about z, so the points set in update_presentation are in
        // this rotated frame.
        _lines.gameObject.transform.Rotate(0.0f, 0.0f, 90.0f);
        _lines.eType = EChartType.MixedLine;
        _lines.color = Color.white;
        //
        for(int i = 0; i < _linesColors.Length; i++)
        {
            _linesColors[i] = syvelin.Unity.Gui.System.skin.eveLineColor;
            //
            _linesPoints[i] = new Vector3(0, 0);
        }
        //
        _zHeight = oOffset.z;
    }

    public void onDestroy()
    {
        // Releases the child parts before the item that parents them.
        _lines.Term();
        _arrowSubMenu.Term();
        _feedbackBar.Term();
        _textItem.Term();
        _baseItem.Term();
    }

    //============================================SYSTEM EVENT METHODS============================================
    private void onScreenChanged(float width, float height)
    {
        update_presentation();
    }

    private void onLayerChanged(GameObject oObj, int previousLayer)
    {
        // Copies the item's new layer to all four parts in one chained assignment.
        _lines.gameObject.layer = _arrowSubMenu.gameObject.layer = _textItem.gameObject.layer = _feedbackBar.gameObject.layer = oObj.layer;
    }

    private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
    {
        update_presentation();
    }

    private void onTransparencyChanged(float transparency)
    {
        _lines.transparency = _arrowSubMenu.transparency = _textItem.transparency = _feedbackBar.transparency = transparency;
    }

    //============================================CLASS METHODS============================================
    private void update_presentation()
    {
        // Recomputes every part from the item's size and the row height from
        // msUtility.CalculateHeightRow. Example: a 4 x 1 row with a row height of 0.8 gives a font
        // size of 0.24, a label indent of 0.2 and a 0.005 x 1 feedback bar. It also gives a 0.2
        // square arrow at (0, -0.4) and a line from (0, -1) to (4, -1) in the chart's rotated
        // frame.
        Vector3 oSize = _baseItem.size;
        //
        _textItem.containerSize = oSize;
        //
        _textItem.fontSize = msUtility.CalculateHeightRow(0.0f) * 0.3f;

        _textItem.offset = new Vector3(msUtility.CalculateHeightRow(0.0f) * 0.25f, 0.0f, 0.0f);
        _textItem.Update();
        //
        _feedbackBar.size = new Vector3(0.005f, oSize.y);
        _feedbackBar.Update();
        //
        _arrowSubMenu.size = new Vector3(_textItem.offset.x, _textItem.offset.x);
        _arrowSubMenu.gameObject.transform.localPosition = new Vector3((_textItem.offset.x / 2.0f) - _arrowSubMenu.size.x / 2.0f, (_baseItem.size.y / -2.0f + _arrowSubMenu.size.y / 2.0f), _zHeight);
        _arrowSubMenu.Update();
        //
        _linesPoints[0].x = 0.0f;
        _linesPoints[1].x = _baseItem.size.x;
        _linesPoints[0].y = _linesPoints[1].y = -_baseItem.size.y;
        _lines.SetMixedLine(_linesPoints, _linesColors);
        _lines.Update();
    }

    /// <summary>
    /// Does nothing when no callback is set. The hit point is converted into the local space of the
    /// transform that was hit, and the click passes only when its local x is at least 0 and below
    /// the chosen share of the row width. Example: at 50 percent on a row 4 wide, local x from 0 up
    /// to but not including 2 is accepted.
    /// </summary>
    private void onClicked(syvelinSelectionManager.SelectionData oData)
    {
        if(_onClickedCallback != null)
        {
            if(_percentualAreaRegion > 0 && _percentualAreaRegion <= 100)
            {
                Vector3 grRelPoint;
                //
                RaycastHit sInfo = oData.selectionManager.syvelinHitInfo;
                grRelPoint = sInfo.transform.InverseTransformPoint(oData.selectionManager.syvelinHitInfo.point);

                if(grRelPoint.x < ((_percentualAreaRegion / 100) * _baseItem.size.x) && grRelPoint.x >= 0)
                {
                    _onClickedCallback(this);
                }
            }
        }
    }
}
