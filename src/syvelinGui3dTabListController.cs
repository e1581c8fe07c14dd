/*
 * Lays out a horizontal list of tabs along the top of the item and, under it, one content object
 * per tab parented to the driver. AddGui3dItem places each tab at the sum of the earlier tabs'
 * widths and creates its content. AddGui3dItemToTab parents widgets into that content, and
 * onTabSelectionChange switches which content is active. ForceUpdate runs on every Update and on
 * screen changes, so new sizes of the item or of tabsSize are applied on the next frame.
 */
using System.Collections.Generic;
using UnityEngine;

//
//  Tab list: the tabs side by side in a horizontal list over the content; each tab has a content under
//  the driver, shown only while its tab is selected
//
public class syvelinGui3dTabListController : syvelinIGui3dTabListController
{
	private syvelinIGui3dItem												m_item;
	private GameObject														m_driver;
	private syvelinIGui3dListController										m_tabs;
	private Vector3															m_tabsSize = new Vector3(1f, 0.1f, 0f);
	private Vector2															m_tabContentCanvas = Vector2.one;
	private syvelinAlignUtility.EMode										m_alignMode = syvelinAlignUtility.EMode.Center;
	private Camera															m_alignCamera;
	/// <summary>
	/// Keyed by the tab controller passed to AddGui3dItem; AddGui3dItemToTab and
	/// onTabSelectionChange find a tab's content through it.
	/// </summary>
	private Dictionary<syvelinIGui3dBaseController, GameObject>				m_contents = new Dictionary<syvelinIGui3dBaseController, GameObject>();
	/// <summary>
	/// Widths of the tabs already placed; their sum is the x of the next tab.
	/// </summary>
	private Dictionary<syvelinIGui3dBaseController, float>					m_widths = new Dictionary<syvelinIGui3dBaseController, float>();
	/// <summary>
	/// Only the first widget put into each tab's content, kept for Get3dItemTab.
	/// </summary>
	private Dictionary<syvelinIGui3dBaseController, syvelinIGui3dBaseController>	m_firstItems = new Dictionary<syvelinIGui3dBaseController, syvelinIGui3dBaseController>();
	private syvelinGui3dTabListOnTabChangeCallback							m_onTabChangeCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return null; } }
	public float zHeight { get { return -0.01f; } }

	public syvelinIGui3dListController tabsList { get { return m_tabs; } }
	public Vector3 tabsSize { get { return m_tabsSize; } set { m_tabsSize = value; } }
	public Vector3 driverPosition { get { return m_driver.transform.position; } set { m_driver.transform.position = value; } }
	public Vector3 driverLocalPosition { get { return m_driver.transform.localPosition; } set { m_driver.transform.localPosition = value; } }
	public Vector2 tabContentCanvas { get { return m_tabContentCanvas; } set { m_tabContentCanvas = value; } }
	public syvelinAlignUtility.EMode alignMode { get { return m_alignMode; } set { m_alignMode = value; } }
	public Vector3 size { get { return m_item.size; } set { m_item.size = value; } }
	public syvelinGui3dTabListOnTabChangeCallback onTabChangeCallback { get { return m_onTabChangeCallback; } set { m_onTabChangeCallback = value; } }

	public void Init(syvelinIGui3dItem oItem, GameObject oDriver, syvelinIGui3dListController oTabs)
	{
		m_item = oItem;
		m_driver = oDriver;
		m_tabs = oTabs;
		// The item's own mesh is marked empty, so only the tabs and the contents show.
		m_item.mesh.isEmpty = true;
	}

	public void Term()
	{
	}

	public void Update()
	{
		ForceUpdate();
	}

	/// <summary>
	/// Adds a tab as wide as tabsSize.x * scaleY
	/// </summary>
	public void AddGui3dItem(syvelinIGui3dBaseController oItem, float scaleY = 1.0f)
	{
		AddGui3dItem(oItem, Vector3.zero, scaleY);
	}

	/// <summary>
	/// Adds a tab moved by offset; its content is empty until AddGui3dItemToTab
	/// </summary>
	public void AddGui3dItem(syvelinIGui3dBaseController oItem, Vector3 offset, float scaleY = 1.0f)
	{
		// Example: with tabsSize.x 1 and tabs of width 1 and 0.5 already placed, a new tab with
		// scaleY 2 gets width 2 at x 1.5, plus offset.
		float _width = m_tabsSize.x * scaleY;
		float _x = 0f;
		foreach (float _w in m_widths.Values) _x += _w;
		m_widths[oItem] = _width;
		m_tabs.AddGui3dItem(oItem, new Vector3(_x, 0f, 0f) + offset, new Vector3(_width, m_tabsSize.y, 0f));

		GameObject _content = new GameObject("content");
		_content.layer = m_item.layer;
		_content.transform.parent = m_driver.transform;
		_content.transform.localPosition = Vector3.zero;
		// Only the first tab's content starts active, and that tab is selected at once so the list
		// and the content agree; later contents stay hidden until their tab is chosen.
		_content.SetActive(m_tabs.children.Count == 1);
		m_contents[oItem] = _content;
		if (m_tabs.children.Count == 1)
		{
			m_tabs.SelectItemByIndex(0);
		}
		ForceUpdate();
	}

	public void AddGui3dItemToTab(syvelinIGui3dBaseController oItem, syvelinIGui3dBaseController oTab)
	{
		// The dictionary indexer throws if oTab was never added with AddGui3dItem, because it then
		// has no content entry.
		oItem.item.transform.parent = m_contents[oTab].transform;
		oItem.item.layer = m_item.layer;
		// Later widgets never replace the first one recorded.
		if (!m_firstItems.ContainsKey(oTab))
		{
			m_firstItems[oTab] = oItem;
		}
	}

	/// <summary>
	/// The first item of the content of the tab
	/// </summary>
	public syvelinIGui3dBaseController Get3dItemTab(syvelinIGui3dBaseController oTab)
	{
		syvelinIGui3dBaseController _item;
		// Gives null when nothing was put into that tab.
		m_firstItems.TryGetValue(oTab, out _item);
		return _item;
	}

	public void AttachAlignCamera(Camera oCamera, syvelinAlignUtility.EMode eMode, bool extend = false)
	{
		// Stores the camera and mode; DetachAlignCamera hands the camera back and clears it.
		m_alignCamera = oCamera;
		m_alignMode = eMode;
	}

	public Camera DetachAlignCamera()
	{
		Camera _camera = m_alignCamera;
		m_alignCamera = null;
		return _camera;
	}

	/// <summary>
	/// Tabs on the top edge of the item, the contents (driver) below them
	/// </summary>
	public void ForceUpdate()
	{
		Vector3 _size = m_item.size;
		// The strip spans the item's width at the tab height and sits at the item's origin, offset
		// on z by zHeight (-0.01).
		m_tabs.item.size = new Vector3(_size.x, m_tabsSize.y, 0f);
		m_tabs.item.transform.localPosition = new Vector3(0f, 0f, zHeight);
		m_tabs.ForceUpdate();
		// The contents sit one tab height lower; with tabsSize.y 0.1 the driver goes to y -0.1,
		// replacing any driverLocalPosition set before.
		m_driver.transform.localPosition = new Vector3(0f, -m_tabsSize.y, zHeight);
	}

	public void onScreenChanged(float w, float h)
	{
		ForceUpdate();
	}

	// shows the content of the selected tab only
	public void onTabSelectionChange(syvelinIGui3dBaseController selected, syvelinIGui3dBaseController lost)
	{
		GameObject _content;
		// Controllers without a content are skipped. The lost content is hidden before the
		// selected one shows, and the callback runs last so it sees the new state.
		if (lost != null && m_contents.TryGetValue(lost, out _content)) _content.SetActive(false);
		if (selected != null && m_contents.TryGetValue(selected, out _content)) _content.SetActive(true);
		if (m_onTabChangeCallback != null) m_onTabChangeCallback(this, selected, lost);
	}
}
