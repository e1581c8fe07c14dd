using UnityEngine;

//
//  Menu: a title bar across its top over a list of items, each one itemHeight high (or wide, when
//  horizontal); the list can draw through its own crop camera (the view port)
//
public class syvelinGui3dMenuProController : syvelinIGui3dMenuProController
{
	private syvelinGui3dItem					m_item;
	private syvelinGui3dMeshText				m_text;
	private syvelinIGui3dTitleBarProController	m_titleBar;
	private syvelinIGui3dListProController		m_list;
	private float								m_itemHeight = 0.2f;
	private float								m_zHeight = -0.001f;

	/// <summary>The 3d item of the menu</summary>
	public syvelinIGui3dItem item { get { return m_item; } }
	/// <summary>The text of the menu</summary>
	public syvelinIGui3dMeshText text { get { return m_text; } }
	/// <summary>Depth of the title bar and of the list</summary>
	public float zHeight { get { return m_zHeight; } }

	/// <summary>The title shown on the bar</summary>
	public string label { get { return m_titleBar.label; } set { m_titleBar.label = value; } }
	/// <summary>Height of each item in world units</summary>
	public float itemHeight { get { return m_itemHeight; } set { m_itemHeight = value; } }
	/// <summary>Height of each item in screen pixels</summary>
	public int itemPixelHeight
	{
		get { return Mathf.RoundToInt(m_itemHeight / syvelin.Unity.Gui.System.mainCamera.pixelSize.y); }
		set { m_itemHeight = value * syvelin.Unity.Gui.System.mainCamera.pixelSize.y; }
	}
	/// <summary>Items side by side instead of one under the other</summary>
	public bool horizontal { get { return m_list.horizontal; } set { m_list.horizontal = value; } }
	/// <summary>Number of items</summary>
	public int itemsCount { get { return m_list.count; } }
	/// <summary>The bar across the top</summary>
	public syvelinIGui3dTitleBarProController titleBar { get { return m_titleBar; } }
	/// <summary>The scroll bar of the list</summary>
	public syvelinIGui3dScrollBarProController scrollBar { get { return m_list.scrollBar; } }

	public syvelinGui3dListProEvenSelectionChanged onSelectionChangedCallback { get { return m_list.onSelectionChangedCallback; } set { m_list.onSelectionChangedCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.itemBackgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.backgroundTexture;
		m_item.onLayerChangedCallback += on_layer_changed;
		m_item.onSizeChangedCallback += on_size_changed;
		m_item.onTransparencyCallback += on_transparency;

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.transform.parent = _gameObject.transform;
		m_text.gameObject.layer = _gameObject.layer;

		m_titleBar = syvelin.Unity.Gui.System.CreateTitleBar();
		m_titleBar.item.name = "titleBar";
		m_titleBar.item.transform.parent = _gameObject.transform;

		m_list = syvelin.Unity.Gui.System.CreateList();
		m_list.item.name = "list";
		m_list.item.transform.parent = _gameObject.transform;
	}

	public void onDestroy()
	{
		DestroyViewPort();
		m_text.Term();
		m_item.Term();
	}

	/// <summary>Gives the list a crop camera of its own</summary>
	public void CreateViewPort()
	{
		GameObject _camera = new GameObject("viewPort");
		_camera.transform.parent = m_item.transform;
		m_list.AttachCropCamera(_camera.AddComponent<Camera>());
	}

	/// <summary>Takes the crop camera away from the list</summary>
	public void DestroyViewPort()
	{
		Camera _camera = m_list.DetachCropCamera();
		if (_camera != null) GameObject.Destroy(_camera.gameObject);
	}

	/// <summary>Puts an item at the end of the list, sized to itemHeight</summary>
	public void AddItem(syvelinIGui3dBaseController oItem)
	{
		Vector3 _size = m_list.item.size;
		oItem.item.size = m_list.horizontal ? new Vector3(m_itemHeight, _size.y, 0f) : new Vector3(_size.x, m_itemHeight, 0f);
		oItem.item.layer = m_item.layer;
		m_list.AddItem(oItem);
	}

	/// <summary>Destroys every item</summary>
	public void RemoveAllItems()
	{
		m_list.RemoveAllItems(true);
	}

	/// <summary>Resizes the menu to show count items under the bar</summary>
	public void BestFitFromCount(int count)
	{
		Vector3 _size = m_item.size;
		if (m_list.horizontal) _size.x = count * m_itemHeight;
		else _size.y = m_titleBar.item.size.y + count * m_itemHeight;
		m_item.size = _size;
	}

	/// <summary>Resizes the menu to the most whole items that fit in height</summary>
	public void BestFitFromHeight(float height)
	{
		BestFitFromCount(Mathf.FloorToInt((height - m_titleBar.item.size.y) / m_itemHeight));
	}

	public void Update()
	{
		Vector3 _size = m_item.size;
		float _height = m_titleBar.item.isActive ? syvelin.Unity.Gui.System.skin.titelBarHeight : 0f;
		m_titleBar.item.size = new Vector3(_size.x, _height, 0f);
		m_titleBar.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_list.item.size = new Vector3(_size.x, _size.y - _height, 0f);
		m_list.item.transform.localPosition = new Vector3(0f, -_height, m_zHeight);
		m_list.Update();
		m_item.mesh.Update();
	}

	private void on_size_changed(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
	{
		Update();
	}

	private void on_layer_changed(GameObject oObj, int previousLayer)
	{
		m_text.gameObject.layer = oObj.layer;
		m_titleBar.item.layer = oObj.layer;
		m_list.item.layer = oObj.layer;
	}

	private void on_transparency(float transparency)
	{
		m_text.transparency = transparency;
		m_titleBar.item.transparency = transparency;
		m_list.item.transparency = transparency;
	}
}
