using System.Collections.Generic;
using UnityEngine;

//
//  Tab: a strip of tab buttons on top of the item and the visible area under it. A click on a tab
//  or a drag over the strip of more than half the visible width changes the current tab; the two
//  tabs in view (the current one and its neighbour, -1 when none) are handed to the interact
//  callbacks with their transparency, x position and rotation
//
public class syvelinGui3dTabProController : syvelinIGui3dTabProController
{
	public enum EMode
	{
		Slide,
		Rotate
	}

	// part of the item height taken by the strip of tabs
	private const float TABS_HEIGHT = 0.25f;

	private syvelinGui3dItem							m_item;
	private syvelinGui3dMeshText						m_text;
	private float										m_zHeight = -0.001f;
	private EMode										m_eMode = EMode.Slide;
	private int											m_currentID = -1;
	private int											m_previousID = -1;
	private float										m_downX;
	private List<syvelinIGui3dButtonProController>		m_tabs = new List<syvelinIGui3dButtonProController>();

	private syvelinGui3dTabProEvent						m_onChangedCallback;
	private syvelinGui3dTabProChangeEvent				m_onInteractStartCallback;
	private syvelinGui3dTabProChangeEvent				m_onInteractCallback;
	private syvelinGui3dTabProChangeEvent				m_onInteractEndCallback;

	/// <summary>
	/// Item of the tab
	/// </summary>
	public syvelinIGui3dItem item { get { return m_item; } }
	/// <summary>
	/// Text of the tab
	/// </summary>
	public syvelinIGui3dMeshText text { get { return m_text; } }
	/// <summary>
	/// Height of the tabs over the item
	/// </summary>
	public float zHeight { get { return m_zHeight; } }

	/// <summary>
	/// Slide: the tabs in view move side by side; Rotate: they turn as the faces of a cube
	/// </summary>
	public EMode mode { get { return m_eMode; } set { m_eMode = value; } }

	/// <summary>
	/// Previous current tab, -1 before the first change
	/// </summary>
	public int previousID { get { return m_previousID; } }
	/// <summary>
	/// Number of tabs
	/// </summary>
	public int tabsCount { get { return m_tabs.Count; } }
	/// <summary>
	/// Size of the area under the strip of tabs
	/// </summary>
	public Vector3 visibleSize { get { return new Vector3(m_item.size.x, m_item.size.y * (1f - TABS_HEIGHT), 0f); } }

	/// <summary>
	/// Current tab, -1 without tabs; a new valid id brings it in view and fires onChangedCallback
	/// </summary>
	public int currentID
	{
		get { return m_currentID; }
		set
		{
			if (value == m_currentID || value < 0 || value >= m_tabs.Count)
			{
				return;
			}
			m_previousID = m_currentID;
			m_currentID = value;
			Update();
			notify(m_onInteractEndCallback, 0f);
			if (m_onChangedCallback != null) m_onChangedCallback(this);
		}
	}

	public syvelinGui3dTabProEvent onChangedCallback { get { return m_onChangedCallback; } set { m_onChangedCallback = value; } }
	public syvelinGui3dTabProChangeEvent onInteractStartCallback { get { return m_onInteractStartCallback; } set { m_onInteractStartCallback = value; } }
	public syvelinGui3dTabProChangeEvent onInteractCallback { get { return m_onInteractCallback; } set { m_onInteractCallback = value; } }
	public syvelinGui3dTabProChangeEvent onInteractEndCallback { get { return m_onInteractEndCallback; } set { m_onInteractEndCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.backgroundTexture;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { foreach (syvelinIGui3dButtonProController _tab in m_tabs) _tab.item.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { foreach (syvelinIGui3dButtonProController _tab in m_tabs) _tab.item.transparency = transparency; };
		m_item.selectable.onChildrenNotify += (oData) => { m_item.selectionCallbacks.Parse(oData, m_item.gameObject); };
		m_item.selectionCallbacks.onDownCallback += (oData) => { m_downX = world_x(oData); };
		m_item.selectionCallbacks.onDragStartCallback += (oData) => { notify(m_onInteractStartCallback, drag_delta(oData)); };
		m_item.selectionCallbacks.onDragCallback += (oData) => { notify(m_onInteractCallback, drag_delta(oData)); };
		m_item.selectionCallbacks.onDragEndCallback += on_drag_end;

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.transform.parent = _gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_text.gameObject.layer = _gameObject.layer;
	}

	public void onDestroy()
	{
		m_text.Term();
		m_item.Term();
	}

	/// <summary>
	/// Adds a tab button at the end of the strip; the first tab becomes the current one
	/// </summary>
	public syvelinIGui3dButtonProController AddTab(string name)
	{
		syvelinIGui3dButtonProController _tab = syvelin.Unity.Gui.System.CreateButton();
		_tab.label = name;
		_tab.item.name = name;
		_tab.item.transform.parent = m_item.transform;
		_tab.item.layer = m_item.layer;
		_tab.item.selectable.parentNotify = true;
		_tab.item.selectionCallbacks.lostClickIfDragged = true;
		_tab.onClickedCallback += (sender) => { currentID = m_tabs.IndexOf(sender); };
		m_tabs.Add(_tab);
		if (m_currentID == -1)
		{
			m_currentID = 0;
		}
		Update();
		return _tab;
	}

	/// <summary>
	/// Removes every tab
	/// </summary>
	public void ClearAllTabs()
	{
		foreach (syvelinIGui3dButtonProController _tab in m_tabs)
		{
			GameObject.Destroy(_tab.item.gameObject);
		}
		m_tabs.Clear();
		m_currentID = m_previousID = -1;
	}

	/// <summary>
	/// Name of the tab at id
	/// </summary>
	public string GetTabName(int id)
	{
		return m_tabs[id].label;
	}

	public void Update()
	{
		m_text.containerSize = m_item.size;
		m_text.Update();
		m_item.mesh.Update();
		if (m_tabs.Count == 0)
		{
			return;
		}
		Vector3 _size = new Vector3(m_item.size.x / m_tabs.Count, m_item.size.y * TABS_HEIGHT, 0f);
		for (int i = 0; i < m_tabs.Count; i++)
		{
			syvelinIGui3dButtonProController _tab = m_tabs[i];
			_tab.item.transform.localPosition = new Vector3(i * _size.x, 0f, m_zHeight);
			_tab.item.size = _size;
			_tab.selected = i == m_currentID;
			_tab.Update();
		}
	}

	private void on_drag_end(syvelinSelectionManager.SelectionData oData)
	{
		float _delta = drag_delta(oData);
		int _next = next_id(_delta);
		if (_next != -1 && Mathf.Abs(_delta) > 0.5f)
		{
			currentID = _next;
			return;
		}
		notify(m_onInteractEndCallback, 0f);
	}

	// tab that comes in view when the strip is dragged by delta visible widths, -1 when none
	private int next_id(float delta)
	{
		int _next = m_currentID + (delta > 0f ? 1 : delta < 0f ? -1 : 0);
		return _next == m_currentID || _next < 0 || _next >= m_tabs.Count ? -1 : _next;
	}

	private float world_x(syvelinSelectionManager.SelectionData oData)
	{
		return oData.camera.ScreenToWorldPoint(new Vector3(oData.position.x, oData.position.y, m_item.transform.position.z - oData.camera.transform.position.z)).x;
	}

	// visible widths the pointer moved to the left since down
	private float drag_delta(syvelinSelectionManager.SelectionData oData)
	{
		return Mathf.Clamp((m_downX - world_x(oData)) / visibleSize.x, -1f, 1f);
	}

	private void notify(syvelinGui3dTabProChangeEvent callback, float delta)
	{
		if (callback == null || m_currentID == -1)
		{
			return;
		}
		int _next = next_id(delta);
		float _side = delta > 0f ? 1f : -1f;
		float[] _offsets = new float[] { -delta, _next == -1 ? _side : _side - delta };
		float[] _positions = new float[2];
		Quaternion[] _rotations = new Quaternion[2];
		for (int i = 0; i < 2; i++)
		{
			float _offset = m_eMode == EMode.Rotate ? Mathf.Sin(_offsets[i] * Mathf.PI * 0.5f) * 0.5f : _offsets[i];
			_positions[i] = m_item.transform.position.x + _offset * visibleSize.x;
			_rotations[i] = m_eMode == EMode.Rotate ? m_item.transform.rotation * Quaternion.Euler(0f, -_offsets[i] * 90f, 0f) : m_item.transform.rotation;
		}
		callback(this, new int[] { m_currentID, _next }, new float[] { 1f - Mathf.Abs(delta), _next == -1 ? 0f : Mathf.Abs(delta) }, _positions, _rotations);
	}
}
