using System.Collections.Generic;
using UnityEngine;

//
//  List: lays its children one after the other, from the top (or from the left when horizontal),
//  scrolls them by a drag on the list or on a child, hides the children out of its area,
//  selects the child that is clicked and shows the scrolled part on its scroll bar
//
public class syvelinGui3dListProController : syvelinIGui3dListProController
{
	private syvelinGui3dItem						m_item;
	private syvelinGui3dMeshText					m_text;
	private syvelinGui3dMesh						m_border;
	private syvelinIGui3dScrollBarProController		m_scrollBar;
	private float									m_zHeight = -0.001f;
	private bool									m_horizontal;
	private bool									m_scrollable = true;
	private bool									m_outline = true;
	private bool									m_centerItems;
	private List<syvelinIGui3dBaseController>		m_children = new List<syvelinIGui3dBaseController>();
	private Dictionary<syvelinIGui3dBaseController, object> m_userData = new Dictionary<syvelinIGui3dBaseController, object>();
	private Camera									m_cropCamera;
	private Vector3									m_contentArea;
	private float									m_scroll;
	private float									m_scrollOnDown;
	private Vector3									m_positionOnDown;
	private syvelinIGui3dBaseController				m_selected;

	private syvelinGui3dListProEvenContentUpdate	m_onContentUpdateCallback;
	private syvelinGui3dListProEvenSelectionChanged	m_onSelectionChangedCallback;

	/// <summary>The 3d item of the list area</summary>
	public syvelinIGui3dItem item { get { return m_item; } }
	/// <summary>The text of the list</summary>
	public syvelinIGui3dMeshText text { get { return m_text; } }
	/// <summary>Depth of the children over the list</summary>
	public float zHeight { get { return m_zHeight; } }

	/// <summary>The children go from left to right instead of from top to bottom</summary>
	public bool horizontal { get { return m_horizontal; } set { m_horizontal = value; } }
	/// <summary>A drag scrolls the children</summary>
	public bool scrollable { get { return m_scrollable; } set { m_scrollable = value; } }
	/// <summary>A border is drawn around the list</summary>
	public bool outline { get { return m_outline; } set { m_outline = value; m_border.gameObject.SetActive(value); } }
	/// <summary>The children are centred across the list instead of put on its left (top) side</summary>
	public bool centerItems { get { return m_centerItems; } set { m_centerItems = value; } }
	/// <summary>Number of children</summary>
	public int count { get { return m_children.Count; } }
	/// <summary>The children in their order</summary>
	public List<syvelinIGui3dBaseController> children { get { return m_children; } }
	/// <summary>Size of all the children laid out</summary>
	public Vector3 contentArea { get { return m_contentArea; } }
	/// <summary>The scroll bar that shows the scrolled part</summary>
	public syvelinIGui3dScrollBarProController scrollBar { get { return m_scrollBar; } }

	public syvelinGui3dListProEvenContentUpdate onContentUpdateCallback { get { return m_onContentUpdateCallback; } set { m_onContentUpdateCallback = value; } }
	public syvelinGui3dListProEvenSelectionChanged onSelectionChangedCallback { get { return m_onSelectionChangedCallback; } set { m_onSelectionChangedCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.itemBackgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.backgroundTexture;
		m_item.onLayerChangedCallback += on_layer_changed;
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += on_transparency;
		m_item.selectable.onChildrenNotify += (oData) => { m_item.selectionCallbacks.Parse(oData, m_item.gameObject); };
		m_item.selectionCallbacks.lostClickIfDragged = true;
		m_item.selectionCallbacks.onDownCallback += on_down;
		m_item.selectionCallbacks.onDragStartCallback += on_drag;
		m_item.selectionCallbacks.onDragCallback += on_drag;
		m_item.selectionCallbacks.onClickedCallback += on_clicked;

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.transform.parent = _gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_text.gameObject.layer = _gameObject.layer;

		m_border = new syvelinGui3dMesh();
		m_border.Init(new GameObject("outline"));
		m_border.color = syvelin.Unity.Gui.System.skin.lineColor;
		m_border.texture = syvelin.Unity.Gui.System.skin.borderTexture;
		m_border.gameObject.transform.parent = _gameObject.transform;
		m_border.gameObject.transform.localPosition = new Vector3(0f, 0f, -m_zHeight);
		m_border.gameObject.layer = _gameObject.layer;

		m_scrollBar = syvelin.Unity.Gui.System.CreateScrollBar();
		m_scrollBar.item.name = "scrollBar";
		m_scrollBar.item.transform.parent = _gameObject.transform;
		m_scrollBar.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight * 2f);
	}

	public void onDestroy()
	{
		m_text.Term();
		m_border.Term();
		m_item.Term();
	}

	/// <summary>Keeps the camera that crops the list</summary>
	public void AttachCropCamera(Camera oCamera)
	{
		m_cropCamera = oCamera;
	}

	/// <summary>Gives back the crop camera and keeps none</summary>
	public Camera DetachCropCamera()
	{
		Camera _camera = m_cropCamera;
		m_cropCamera = null;
		return _camera;
	}

	/// <summary>Keeps an object for a child</summary>
	public void SetItemUserData(syvelinIGui3dBaseController oItem, object userData)
	{
		m_userData[oItem] = userData;
	}

	/// <summary>The object kept for a child</summary>
	public object GetItemUserData(syvelinIGui3dBaseController oItem)
	{
		object _userData;
		m_userData.TryGetValue(oItem, out _userData);
		return _userData;
	}

	/// <summary>Puts a widget at the end of the list</summary>
	public void AddItem(syvelinIGui3dBaseController oItem, object userData = null)
	{
		m_children.Add(oItem);
		m_userData[oItem] = userData;
		oItem.item.transform.parent = m_item.transform;
		oItem.item.layer = m_item.layer;
		oItem.item.selectable.parentNotify = true;
		oItem.item.selectionCallbacks.lostClickIfDragged = true;
		layout();
	}

	/// <summary>Takes a widget out of the list, destroying it or not</summary>
	public void RemoveItem(syvelinIGui3dBaseController oItem, bool bDestroy = true)
	{
		m_children.Remove(oItem);
		m_userData.Remove(oItem);
		if (m_selected == oItem)
		{
			m_selected = null;
		}
		if (bDestroy)
		{
			GameObject.Destroy(oItem.item.gameObject);
		}
		else
		{
			oItem.item.transform.parent = null;
		}
		layout();
	}

	/// <summary>Takes all the widgets out of the list</summary>
	public void RemoveAllItems(bool bDestroy = true)
	{
		foreach (syvelinIGui3dBaseController _child in m_children.ToArray())
		{
			RemoveItem(_child, bDestroy);
		}
		m_scroll = 0f;
	}

	/// <summary>Lays the children out again, updating them first when bRecompute</summary>
	public void Reorder(bool bRecompute = false)
	{
		if (bRecompute)
		{
			foreach (syvelinIGui3dBaseController _child in m_children)
			{
				_child.Update();
			}
		}
		layout();
	}

	/// <summary>Scrolls to the end of the content, or to its start</summary>
	public void AlignContent(bool bBottom = true)
	{
		m_scroll = bBottom ? float.MaxValue : 0f;
		layout();
	}

	public void Update()
	{
		m_text.containerSize = m_item.size;
		m_text.Update();
		m_item.mesh.Update();
		Vector2 _pixel = syvelin.Unity.Gui.System.mainCamera.pixelSize;
		m_border.size = m_item.size + new Vector3(_pixel.x, _pixel.y, 0f) * 2f;
		m_border.Update();
		layout();
	}

	// places the children from the scrolled position, hides those out of the area and updates the scroll bar
	private void layout()
	{
		Vector3 _size = m_item.size;
		float _length = 0f;
		foreach (syvelinIGui3dBaseController _child in m_children)
		{
			_length += m_horizontal ? _child.item.size.x : _child.item.size.y;
		}
		m_contentArea = m_horizontal ? new Vector3(_length, _size.y, 0f) : new Vector3(_size.x, _length, 0f);
		float _visible = m_horizontal ? _size.x : _size.y;
		m_scroll = Mathf.Clamp(m_scroll, 0f, Mathf.Max(0f, _length - _visible));

		float _start = 0f;
		foreach (syvelinIGui3dBaseController _child in m_children)
		{
			Vector3 _childSize = _child.item.size;
			float _childLength = m_horizontal ? _childSize.x : _childSize.y;
			float _along = _start - m_scroll;
			Vector3 _position;
			if (m_horizontal)
			{
				_position = new Vector3(_along, m_centerItems ? (_childSize.y - _size.y) * 0.5f : 0f, m_zHeight);
			}
			else
			{
				_position = new Vector3(m_centerItems ? (_size.x - _childSize.x) * 0.5f : 0f, -_along, m_zHeight);
			}
			_child.item.transform.localPosition = _position;
			_child.item.isActive = _start + _childLength > m_scroll && _start < m_scroll + _visible;
			_start += _childLength;
		}

		m_scrollBar.orientation = m_horizontal ? EScrollBarOrientation.BottomHorizontal : EScrollBarOrientation.RightVertical;
		m_scrollBar.visibleArea = _size;
		m_scrollBar.contentArea = m_contentArea;
		m_scrollBar.position = _length > _visible ? m_scroll / (_length - _visible) : 0f;
		m_scrollBar.Update();

		if (m_onContentUpdateCallback != null) m_onContentUpdateCallback(this, m_horizontal ? new Vector3(-m_scroll, 0f, 0f) : new Vector3(0f, m_scroll, 0f));
	}

	private void on_down(syvelinSelectionManager.SelectionData oData)
	{
		m_scrollOnDown = m_scroll;
		m_positionOnDown = oData.position;
	}

	// the content follows the pointer from where it went down
	private void on_drag(syvelinSelectionManager.SelectionData oData)
	{
		if (!m_scrollable)
		{
			return;
		}
		Vector3 _delta = oData.camera.ScreenToWorldPoint(oData.position) - oData.camera.ScreenToWorldPoint(m_positionOnDown);
		m_scroll = m_horizontal ? m_scrollOnDown - _delta.x : m_scrollOnDown + _delta.y;
		layout();
	}

	private void on_clicked(syvelinSelectionManager.SelectionData oData)
	{
		foreach (syvelinIGui3dBaseController _child in m_children)
		{
			if (_child.item.gameObject == oData.gameObject && _child != m_selected)
			{
				syvelinIGui3dBaseController _lost = m_selected;
				m_selected = _child;
				if (m_onSelectionChangedCallback != null) m_onSelectionChangedCallback(this, _child, _lost);
				return;
			}
		}
	}

	private void on_layer_changed(GameObject oObj, int previousLayer)
	{
		m_text.gameObject.layer = m_border.gameObject.layer = oObj.layer;
		m_scrollBar.item.layer = oObj.layer;
		foreach (syvelinIGui3dBaseController _child in m_children)
		{
			_child.item.layer = oObj.layer;
		}
	}

	private void on_transparency(float transparency)
	{
		m_text.transparency = m_border.transparency = transparency;
		m_scrollBar.item.transparency = transparency;
		foreach (syvelinIGui3dBaseController _child in m_children)
		{
			_child.item.transparency = transparency;
		}
	}
}
