/*
 * Keeps the children and a cursor item on a child object named driver under the list, so moving
 * the driver by m_driverOffset scrolls them together. Each added child gets a click handler that
 * selects it and the same drag handlers as the list. The selection is stored as indexes into
 * m_children, which removals shift or clear, and update_cursor copies the selected child's size
 * and position onto the cursor. Drags clamp the offset to scroll_range, which is derived from
 * driverSize, and report a 0 to 1 position through the content-update callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

//
//  List of the older 3d gui: its children sit on a driver placed at the top left corner of the item;
//  a click on a child selects it (cursor behind it), a drag scrolls the driver along the enabled axes
//
public class syvelinGui3dListController : syvelinIGui3dListController
{
	private syvelinGui3dItem						m_item;
	private GameObject								m_driver;
	private syvelinGui3dItem						m_cursor;
	/// <summary>
	/// Local z of the driver, the depth at which the children and the cursor sit relative to the
	/// list.
	/// </summary>
	private float									m_zHeight = -0.01f;
	private bool									m_horizontal;
	private bool									m_outline = true;
	private bool									m_scrollHorizontal;
	private bool									m_scrollVertical;
	private bool									m_cursorEnabled = true;
	/// <summary>
	/// on_drag keeps x between -range.x and 0 and y between 0 and range.y; the driverOffset setter
	/// stores any value as given.
	/// </summary>
	private Vector3									m_driverOffset;
	/// <summary>
	/// Last pointer position seen, so each drag step moves by the change since the previous event.
	/// </summary>
	private Vector3									m_dragPosition;
	private int										m_selectedIndex = -1;
	/// <summary>
	/// Selection held before the current one; set to -1 when a child is removed, since indexes
	/// shift.
	/// </summary>
	private int										m_lastIndex = -1;
	private Camera									m_cropCamera;
	private Camera									m_alignCamera;
	private List<syvelinIGui3dBaseController>		m_children = new List<syvelinIGui3dBaseController>();

	private syvelinGui3dListOnSelectionChangeCallback		m_onSelectionChangeCallback;
	private syvelinGui3dListOnContentUpdateChangeCallback	m_onContentUpdateStartCallback;
	private syvelinGui3dListOnContentUpdateChangeCallback	m_onContentUpdateCallback;
	private syvelinGui3dListOnContentUpdateChangeCallback	m_onContentUpdateStopCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return null; } }
	public float zHeight { get { return m_zHeight; } }

	/// <summary>
	/// The children follow each other from left to right instead of from top to bottom
	/// </summary>
	public bool horizontal { get { return m_horizontal; } set { m_horizontal = value; } }
	/// <summary>
	/// The item shows its background mesh around the children
	/// </summary>
	public bool outline { get { return m_outline; } set { m_outline = value; m_item.mesh.isEmpty = !value; m_item.mesh.Update(); } }

	public bool scrollHorizontal { get { return m_scrollHorizontal; } set { m_scrollHorizontal = value; } }
	public bool scrollVertical { get { return m_scrollVertical; } set { m_scrollVertical = value; } }
	public GameObject driver { get { return m_driver; } }
	public Vector3 driverOffset { get { return m_driverOffset; } set { m_driverOffset = value; ForceUpdate(); } }
	public List<syvelinIGui3dBaseController> children { get { return m_children; } }
	public Vector3 size { get { return m_item.size; } set { m_item.size = value; } }
	public int selectedIndex { get { return m_selectedIndex; } }
	public syvelinIGui3dBaseController selectedItem { get { return m_selectedIndex >= 0 ? m_children[m_selectedIndex] : null; } }
	public int lastIndex { get { return m_lastIndex; } }
	/// <summary>
	/// Checked against both bounds, so an index outside the list yields null.
	/// </summary>
	public syvelinIGui3dBaseController lastItem { get { return m_lastIndex >= 0 && m_lastIndex < m_children.Count ? m_children[m_lastIndex] : null; } }
	public syvelinIGui3dItem cursor { get { return m_cursor; } }
	public Color selectionColor { get { return m_cursor.mesh.color; } set { m_cursor.mesh.color = value; } }
	public bool cursorEnabled { get { return m_cursorEnabled; } set { m_cursorEnabled = value; update_cursor(); } }

	/// <summary>
	/// Size of the children on the driver, from its top left corner
	/// </summary>
	public Vector3 driverSize
	{
		get
		{
			// A child's far edge is its local position plus half its size; y is negated because
			// children go down from the top. A child at (0.1, -0.3) sized (0.2, 0.2) gives (0.2,
			// 0.4). Because it starts from zero, an empty list gives zero.
			Vector3 _size = Vector3.zero;
			foreach (syvelinIGui3dBaseController _child in m_children)
			{
				Vector3 _local = _child.item.transform.localPosition;
				_size.x = Mathf.Max(_size.x, _local.x + _child.item.size.x * 0.5f);
				_size.y = Mathf.Max(_size.y, -_local.y + _child.item.size.y * 0.5f);
			}
			return _size;
		}
	}

	/// <summary>
	/// Scroll of the driver, 0 at the start and 1 at the end of its children
	/// </summary>
	public Vector3 driverNormalizedPosition
	{
		get
		{
			Vector3 _range = scroll_range();
			// The x offset is negative when scrolled, hence the minus sign; an axis with no range
			// gives 0. With range.y 0.4 and offset.y 0.1, y is 0.25.
			return new Vector3(_range.x > 0f ? -m_driverOffset.x / _range.x : 0f, _range.y > 0f ? m_driverOffset.y / _range.y : 0f, 0f);
		}
	}

	public syvelinGui3dListOnSelectionChangeCallback onSelectionChangeCallback { get { return m_onSelectionChangeCallback; } set { m_onSelectionChangeCallback = value; } }
	public syvelinGui3dListOnContentUpdateChangeCallback onContentUpdateStartCallback { get { return m_onContentUpdateStartCallback; } set { m_onContentUpdateStartCallback = value; } }
	public syvelinGui3dListOnContentUpdateChangeCallback onContentUpdateCallback { get { return m_onContentUpdateCallback; } set { m_onContentUpdateCallback = value; } }
	public syvelinGui3dListOnContentUpdateChangeCallback onContentUpdateStopCallback { get { return m_onContentUpdateStopCallback; } set { m_onContentUpdateStopCallback = value; } }

	public void onAwake(GameObject oObj)
	{
		m_item = new syvelinGui3dItem();
		m_item.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelinGui3dSystem.backgroundColor;
		m_item.onSizeChangedCallback += (oObject, newSize, previousSize) => { ForceUpdate(); };
		m_item.onLayerChangedCallback += (oObject, previousLayer) => { on_layer(oObject.layer); };
		// The list itself takes the drag handlers, so dragging its empty area scrolls as well.
		hook_drag(m_item.selectionCallbacks);

		m_driver = new GameObject("driver");
		m_driver.layer = oObj.layer;
		m_driver.transform.parent = oObj.transform;

		GameObject _cursor = new GameObject("cursor");
		// The cursor hangs on the driver, so it scrolls with the children.
		_cursor.transform.parent = m_driver.transform;
		m_cursor = new syvelinGui3dItem();
		m_cursor.Init(_cursor, null, null);
		m_cursor.isInteractive = false;
		m_cursor.mesh.color = syvelinGui3dSystem.skin.selectionColor;
		m_cursor.mesh.texture = syvelinGui3dSystem.skin.listCursorTexture;
		m_cursor.isActive = false;
		ForceUpdate();
	}

	public void onDestroy()
	{
		m_cursor.Term();
		m_item.Term();
	}

	public void Update()
	{
		ForceUpdate();
	}

	/// <summary>
	/// Places the driver at the top left corner of the item, moved by the scroll offset
	/// </summary>
	public void ForceUpdate()
	{
		m_item.mesh.Update();
		m_driver.transform.localPosition = new Vector3(0f, 0f, m_zHeight) + m_driverOffset;
		update_cursor();
	}

	/// <summary>
	/// Adds a child with its top left corner at pos from the top left corner of the list
	/// </summary>
	public void AddGui3dItem(syvelinIGui3dBaseController oItem, Vector3 pos, Vector3 size)
	{
		m_children.Add(oItem);
		oItem.item.transform.parent = m_driver.transform;
		// Size is set before the position, and the child also takes the list's layer.
		oItem.item.size = size;
		oItem.item.transform.localPosition = pos;
		oItem.item.layer = m_item.layer;
		oItem.item.selectionCallbacks.lostClickIfDragged = true;
		// The lambda captures oItem and selects it by its GameObject; each call adds another
		// handler, so a child added twice is listed and hooked twice.
		oItem.item.selectionCallbacks.onClickedCallback += (oData) => { SelectItem(oItem.item.gameObject); };
		hook_drag(oItem.item.selectionCallbacks);
	}

	public void RemoveGui3dItem(syvelinIGui3dBaseController oItem)
	{
		int _index = m_children.IndexOf(oItem);
		// A controller that is not in the list leaves everything unchanged.
		if (_index < 0)
		{
			return;
		}
		m_children.RemoveAt(_index);
		oItem.item.transform.parent = null;
		// Removing the selected child clears the selection without a callback; removing one before
		// it shifts the index, e.g. removing index 1 while 3 is selected gives 2.
		if (_index == m_selectedIndex)
		{
			m_selectedIndex = -1;
		}
		else if (_index < m_selectedIndex)
		{
			m_selectedIndex--;
		}
		m_lastIndex = -1;
		update_cursor();
	}

	public void RemoveAllItems(bool bDestroy = true)
	{
		foreach (syvelinIGui3dBaseController _child in m_children)
		{
			_child.item.transform.parent = null;
			if (bDestroy)
			{
				GameObject.Destroy(_child.item.gameObject);
			}
		}
		m_children.Clear();
		// The selection and the scroll reset without calling the selection callback.
		m_selectedIndex = m_lastIndex = -1;
		m_driverOffset = Vector3.zero;
		ForceUpdate();
	}

	/// <summary>
	/// Lays the children out from top to bottom with the given heights (their own height when missing)
	/// </summary>
	public void ReorderVertically(Dictionary<syvelinIGui3dBaseController, float> heights)
	{
		// Children stack downward from y 0, keeping their x and z: heights 0.1 and 0.2 place them
		// at 0 and -0.1, and the next at -0.3. A null dictionary uses each child's own height.
		float _y = 0f;
		foreach (syvelinIGui3dBaseController _child in m_children)
		{
			float _height;
			if (heights == null || !heights.TryGetValue(_child, out _height))
			{
				_height = _child.item.size.y;
			}
			Vector3 _local = _child.item.transform.localPosition;
			_child.item.transform.localPosition = new Vector3(_local.x, _y, _local.z);
			_y -= _height;
		}
		update_cursor();
	}

	/// <summary>
	/// Lays the children out from left to right with the given widths (their own width when missing)
	/// </summary>
	public void ReorderHorizontally(Dictionary<syvelinIGui3dBaseController, float> widths)
	{
		// The same stacking along x, rightward from 0, keeping y and z.
		float _x = 0f;
		foreach (syvelinIGui3dBaseController _child in m_children)
		{
			float _width;
			if (widths == null || !widths.TryGetValue(_child, out _width))
			{
				_width = _child.item.size.x;
			}
			Vector3 _local = _child.item.transform.localPosition;
			_child.item.transform.localPosition = new Vector3(_x, _local.y, _local.z);
			_x += _width;
		}
		update_cursor();
	}

	public void AttachCropCamera(Camera oCamera)
	{
		m_cropCamera = oCamera;
	}

	public Camera DetachCropCamera()
	{
		Camera _camera = m_cropCamera;
		m_cropCamera = null;
		return _camera;
	}

	public void AttachAlignCamera(Camera oCamera, syvelinAlignUtility.EMode eMode, bool extend = false)
	{
		m_alignCamera = oCamera;
	}

	public Camera DetachAlignCamera()
	{
		Camera _camera = m_alignCamera;
		m_alignCamera = null;
		return _camera;
	}

	public void SelectItemByIndex(int index)
	{
		// The same index, -1 (what FindIndex returns for an object that is not a child) or an
		// index past the end does nothing.
		if (index == m_selectedIndex || index < 0 || index >= m_children.Count)
		{
			return;
		}
		// The previous child is read before the index changes, and the cursor moves before the
		// callback, so the handler sees the new selection in place.
		syvelinIGui3dBaseController _lost = selectedItem;
		m_lastIndex = m_selectedIndex;
		m_selectedIndex = index;
		update_cursor();
		if (m_onSelectionChangeCallback != null) m_onSelectionChangeCallback(this, m_children[index], _lost);
	}

	public void SelectItem(GameObject oObj)
	{
		SelectItemByIndex(m_children.FindIndex((oChild) => oChild.item.gameObject == oObj));
	}

	private void update_cursor()
	{
		syvelinIGui3dBaseController _selected = selectedItem;
		// Shown only when enabled and something is selected; otherwise its size and position are
		// left as they were.
		m_cursor.isActive = m_cursorEnabled && _selected != null;
		if (!m_cursor.isActive)
		{
			return;
		}
		m_cursor.size = _selected.item.size;
		// The cursor copies the child's local position on the same driver, 0.001 further along z.
		m_cursor.transform.localPosition = _selected.item.transform.localPosition + new Vector3(0f, 0f, 0.001f);
	}

	private void on_layer(int layer)
	{
		m_driver.layer = m_cursor.layer = layer;
		foreach (syvelinIGui3dBaseController _child in m_children)
		{
			_child.item.layer = layer;
		}
	}

	private void hook_drag(syvelinSelectionCallbacks oCallbacks)
	{
		oCallbacks.onDragStartCallback += on_drag_start;
		oCallbacks.onDragCallback += on_drag;
		oCallbacks.onDragEndCallback += on_drag_end;
	}

	// how far the driver scrolls: the children beyond the size of the item
	private Vector3 scroll_range()
	{
		// The driver size beyond the item size, never negative: a driver of (0.5, 1.2) on an item
		// of (0.5, 0.8) gives (0, 0.4).
		Vector3 _driverSize = driverSize;
		return new Vector3(Mathf.Max(0f, _driverSize.x - m_item.size.x), Mathf.Max(0f, _driverSize.y - m_item.size.y), 0f);
	}

	private void on_drag_start(syvelinSelectionManager.SelectionData oData)
	{
		// Records the start so the first on_drag step measures from it, then reports the position
		// before any movement.
		m_dragPosition = oData.position;
		if (m_onContentUpdateStartCallback != null) m_onContentUpdateStartCallback(this, driverNormalizedPosition);
	}

	private void on_drag(syvelinSelectionManager.SelectionData oData)
	{
		Vector2 _pixel = syvelinGui3dSystem.mainCamera.pixelSize;
		// The pointer change is scaled per axis by the main camera's pixelSize before it moves the
		// offset.
		Vector3 _delta = oData.position - m_dragPosition;
		m_dragPosition = oData.position;
		Vector3 _range = scroll_range();
		if (m_scrollHorizontal)
		{
			m_driverOffset.x = Mathf.Clamp(m_driverOffset.x + _delta.x * _pixel.x, -_range.x, 0f);
		}
		if (m_scrollVertical)
		{
			// With range.y 0.4, offset 0.35 and a scaled change of 0.1, y stops at 0.4.
			m_driverOffset.y = Mathf.Clamp(m_driverOffset.y + _delta.y * _pixel.y, 0f, _range.y);
		}
		// The driver and the cursor move before listeners hear the new position.
		ForceUpdate();
		if (m_onContentUpdateCallback != null) m_onContentUpdateCallback(this, driverNormalizedPosition);
	}

	private void on_drag_end(syvelinSelectionManager.SelectionData oData)
	{
		if (m_onContentUpdateStopCallback != null) m_onContentUpdateStopCallback(this, driverNormalizedPosition);
	}
}
