/*
 * Manages a window item that holds a text, a title bar across its top and a list of child items.
 * AddChild and RemoveChild keep the list and the scene parenting in step. Layer and transparency
 * changes are passed on to the text, the title bar and every listed child. A resize lays out the
 * title bar and text again, then hands the window and its children to onResizeCallback, which is
 * left to place the children.
 */
using System.Collections.Generic;
using UnityEngine;

//
//  Window: a title bar across its top over an area that holds the children;
//  a change of size is handed with the children to onResizeCallback
//
public class syvelinGui3dWindowProController : syvelinIGui3dWindowProController
{
	private syvelinGui3dItem					m_item;
	private syvelinGui3dMeshText				m_text;
	private syvelinIGui3dTitleBarProController	m_titleBar;
	/// <summary>
	/// Only items added through AddChild are listed here and receive layer and transparency
	/// changes.
	/// </summary>
	private List<syvelinIGui3dItem>				m_children = new List<syvelinIGui3dItem>();
	private float								m_zHeight = -0.001f;

	private syvelinGui3dWindowProResizeEvent	m_onResizeCallback;

	/// <summary>The 3d item of the window</summary>
	public syvelinIGui3dItem item { get { return m_item; } }
	/// <summary>The text of the window</summary>
	public syvelinIGui3dMeshText text { get { return m_text; } }
	/// <summary>Depth of the title bar and of the children</summary>
	public float zHeight { get { return m_zHeight; } }

	/// <summary>The bar across the top</summary>
	public syvelinIGui3dTitleBarProController titleBar { get { return m_titleBar; } }

	public syvelinGui3dWindowProResizeEvent onResizeCallback { get { return m_onResizeCallback; } set { m_onResizeCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.itemBackgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.backgroundTexture;
		// The handlers read m_text and m_titleBar, which are created below in this method.
		m_item.onLayerChangedCallback += on_layer_changed;
		m_item.onSizeChangedCallback += on_size_changed;
		m_item.onTransparencyCallback += on_transparency;

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.transform.parent = _gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_text.gameObject.layer = _gameObject.layer;

		m_titleBar = syvelin.Unity.Gui.System.CreateTitleBar();
		m_titleBar.item.name = "titleBar";
		m_titleBar.item.transform.parent = _gameObject.transform;
		m_titleBar.item.selectable.parentNotify = true;
	}

	public void onDestroy()
	{
		m_text.Term();
		m_item.Term();
	}

	/// <summary>Puts an item in the window</summary>
	public void AddChild(syvelinIGui3dItem child)
	{
		m_children.Add(child);
		child.transform.parent = m_item.transform;
		// A new child takes the window's layer at once. Later changes arrive through
		// on_layer_changed.
		child.layer = m_item.layer;
	}

	/// <summary>Takes an item out of the window</summary>
	public void RemoveChild(syvelinIGui3dItem child)
	{
		// List.Remove drops only the first entry, so a child added twice stays listed once.
		// Unparenting it moves it to the scene root.
		m_children.Remove(child);
		child.transform.parent = null;
	}

	public void Update()
	{
		Vector3 _size = m_item.size;
		float _height = syvelin.Unity.Gui.System.skin.titelBarHeight;
		// The title bar spans the full width at the height set in the skin, placed at the item's
		// local origin.
		m_titleBar.item.size = new Vector3(_size.x, _height, 0f);
		m_titleBar.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_text.containerSize = _size;
		m_text.Update();
		m_item.mesh.Update();
	}

	private void on_size_changed(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
	{
		Update();
		// The callback runs after the window's own layout, and receives the live list rather than
		// a copy.
		if (m_onResizeCallback != null) m_onResizeCallback(this, m_children);
	}

	private void on_layer_changed(GameObject oObj, int previousLayer)
	{
		m_text.gameObject.layer = oObj.layer;
		m_titleBar.item.layer = oObj.layer;
		foreach (syvelinIGui3dItem _child in m_children)
		{
			_child.layer = oObj.layer;
		}
	}

	private void on_transparency(float transparency)
	{
		m_text.transparency = transparency;
		m_titleBar.item.transparency = transparency;
		foreach (syvelinIGui3dItem _child in m_children)
		{
			_child.transparency = transparency;
		}
	}
}
