using System.Collections.Generic;
using UnityEngine;

//
//  Drop-down: a box that shows the selected item (its icon and its name); a click on the box
//  opens under it a list of the item names, a click on a name selects that item and closes the list
//
public class syvelinGui3dDropDownProController : syvelinIGui3dDropDownProController
{
	public enum EVisualItemsStyle
	{
		Normal,
		EveClassic
	}

	//
	//  An entry: its name, and the colour and the part of a texture of its icon
	//
	public class Item
	{
		public string		name;
		public Color		color = Color.white;
		public Texture2D	texture;
		public Vector4		textureTransform;
	}

	// names shown at once in the open list, the others come by scrolling it
	private const int VISIBLE_ITEMS = 5;

	private syvelinGui3dItem					m_item;
	private syvelinGui3dMeshText				m_text;
	private syvelinIGui3dButtonProController	m_icon;
	private syvelinIGui3dListProController		m_list;
	private List<Item>							m_items = new List<Item>();
	private int									m_selectedItem;
	private EVisualItemsStyle					m_eVisualItemsStyle = EVisualItemsStyle.Normal;
	private float								m_zHeight = -0.001f;

	private syvelinGui3dDropDownProEvent		m_onSelectionChangedCallback;

	/// <summary>The 3d item of the box</summary>
	public syvelinIGui3dItem item { get { return m_item; } }
	/// <summary>The name of the selected item in the box</summary>
	public syvelinIGui3dMeshText text { get { return m_text; } }
	/// <summary>Depth of the icon and of the list over the box</summary>
	public float zHeight { get { return m_zHeight * 2f; } }

	/// <summary>The icon of the selected item in the box</summary>
	public syvelinIGui3dButtonProController icon { get { return m_icon; } }
	/// <summary>Index of the selected item; setting it does not call onSelectionChangedCallback</summary>
	public int selectedItem { get { return m_selectedItem; } set { m_selectedItem = value; Update(); } }
	/// <summary>Colours of the names in the open list</summary>
	public EVisualItemsStyle eVisualItemsStyle { get { return m_eVisualItemsStyle; } set { m_eVisualItemsStyle = value; draw_items(); } }
	/// <summary>Number of items</summary>
	public int countItems { get { return m_items.Count; } }

	/// <summary>Width of the longest name in the font of the box</summary>
	public float maxTextLength
	{
		get
		{
			float _length = 0f;
			foreach (Item _item in m_items)
			{
				_length = Mathf.Max(_length, m_text.MeasureText(_item.name).x);
			}
			return _length;
		}
	}

	public syvelinGui3dDropDownProEvent onSelectionChangedCallback { get { return m_onSelectionChangedCallback; } set { m_onSelectionChangedCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.backgroundTexture;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { m_text.gameObject.layer = m_icon.item.layer = m_list.item.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { m_text.transparency = m_icon.item.transparency = m_list.item.transparency = transparency; };
		m_item.selectable.onChildrenNotify += (oData) => { m_item.selectionCallbacks.Parse(oData, m_item.gameObject); };
		m_item.selectionCallbacks.onClickedCallback += (oData) => { m_list.item.isActive = !m_list.item.isActive; };

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.anchor = TextAnchor.MiddleLeft;
		m_text.transform.parent = _gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_text.gameObject.layer = _gameObject.layer;

		m_icon = syvelin.Unity.Gui.System.CreateButton();
		m_icon.item.name = "icon";
		m_icon.label = string.Empty;
		m_icon.item.transform.parent = _gameObject.transform;
		m_icon.item.selectable.parentNotify = true;

		m_list = syvelin.Unity.Gui.System.CreateList();
		m_list.item.name = "items";
		m_list.outline = false;
		m_list.item.transform.parent = _gameObject.transform;
		m_list.item.isActive = false;
	}

	public void onDestroy()
	{
		m_text.Term();
		m_item.Term();
	}

	/// <summary>The item at index</summary>
	public Item GetItem(int index)
	{
		return m_items[index];
	}

	/// <summary>Adds an item without icon</summary>
	public void AddItem(string name)
	{
		add_item(new Item { name = name });
	}

	/// <summary>Adds an item with the colour of its icon</summary>
	public void AddItem(string name, Color color)
	{
		add_item(new Item { name = name, color = color });
	}

	/// <summary>Adds an item with its icon: a texture and its part (size in x, y, offset in z, w)</summary>
	public void AddItem(string name, Texture2D texture, Vector4 textureTransform)
	{
		add_item(new Item { name = name, texture = texture, textureTransform = textureTransform });
	}

	/// <summary>Adds an item with its icon tinted by color</summary>
	public void AddItem(string name, Color color, Texture2D texture, Vector4 textureTransform)
	{
		add_item(new Item { name = name, color = color, texture = texture, textureTransform = textureTransform });
	}

	/// <summary>Takes all the items away</summary>
	public void ClearAllItems()
	{
		m_items.Clear();
		m_list.RemoveAllItems(true);
		Update();
	}

	/// <summary>
	/// Shows the selected item in the box and lays the list of the names under the box, one name as high as the box
	/// </summary>
	public void Update()
	{
		Vector3 _size = m_item.size;
		m_icon.item.size = new Vector3(_size.y, _size.y, 0f);
		m_icon.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		bool _selected = m_selectedItem >= 0 && m_selectedItem < m_items.Count;
		Item _item = _selected ? m_items[m_selectedItem] : new Item { name = string.Empty };
		m_icon.item.mesh.isEmpty = _item.texture == null;
		m_icon.item.mesh.texture = _item.texture;
		m_icon.item.mesh.textureSize = new Vector2(_item.textureTransform.x, _item.textureTransform.y);
		m_icon.item.mesh.textureOffset = new Vector2(_item.textureTransform.z, _item.textureTransform.w);
		m_icon.item.mesh.color = _item.color;
		m_icon.item.mesh.Update();
		m_text.text = _item.name;
		m_text.containerSize = _size;
		m_text.offset = new Vector3(_size.y, 0f, 0f);
		m_text.Update();
		m_item.mesh.Update();

		float _height = _size.y * Mathf.Min(m_items.Count, VISIBLE_ITEMS);
		m_list.item.size = new Vector3(_size.x, _height, 0f);
		m_list.item.transform.localPosition = new Vector3(0f, -_size.y, m_zHeight * 2f);
		foreach (syvelinIGui3dBaseController _name in m_list.children)
		{
			_name.item.size = _size;
		}
		m_list.Reorder();
		draw_items();
	}

	private void add_item(Item oItem)
	{
		m_items.Add(oItem);
		int _index = m_items.Count - 1;
		syvelinIGui3dButtonProController _name = syvelin.Unity.Gui.System.CreateButton();
		_name.label = oItem.name;
		_name.text.anchor = TextAnchor.MiddleLeft;
		_name.onClickedCallback += (sender) => { select(_index); };
		m_list.AddItem(_name);
	}

	// the names one colour in Normal, two colours by turns in EveClassic
	private void draw_items()
	{
		for (int i = 0; i < m_list.children.Count; i++)
		{
			Color _color = syvelin.Unity.Gui.System.skin.itemBackgroundColor;
			if (m_eVisualItemsStyle == EVisualItemsStyle.EveClassic)
			{
				_color = i % 2 == 0 ? syvelin.Unity.Gui.System.skin.eveBackgroundColorA : syvelin.Unity.Gui.System.skin.eveBackgroundColorB;
			}
			m_list.children[i].item.mesh.color = _color;
		}
	}

	private void select(int index)
	{
		m_list.item.isActive = false;
		if (index == m_selectedItem)
		{
			return;
		}
		m_selectedItem = index;
		Update();
		if (m_onSelectionChangedCallback != null) m_onSelectionChangedCallback(this);
	}
}
