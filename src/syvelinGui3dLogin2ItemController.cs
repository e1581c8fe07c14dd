using UnityEngine;

//
//  Login of the login2 list: a slide button with the name and the favorite button over an edit button;
//  a click on the slide logs in, a drag to the left slides it open on the edit button (edit mode),
//  a click on the edit button shows the login in the shared item view of its list
//
public class syvelinGui3dLogin2ItemController : syvelinIGui3dLogin2ItemController
{
	private MonoBehaviour						m_behaviour;
	private syvelinGui3dItem					m_item;
	private float								m_zHeight = -0.01f;
	private syvelinLogin2ItemProperties			m_properties = new syvelinLogin2ItemProperties();
	private syvelinIGui3dLogin2Controller		m_loginItem;
	private bool								m_isInEditMode;
	private float								m_downX;
	private syvelinIGui3dButtonController		m_slideItem;
	private syvelinIGui3dButtonController		m_favoriteItem;
	private syvelinIGui3dButtonController		m_editItem;
	private syvelinLogin2ItemOnLoginCallback	m_onLoginCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_slideItem.text; } }
	public float zHeight { get { return m_zHeight; } }

	/// <summary>
	/// The properties of the login; the slide shows its name
	/// </summary>
	public syvelinLogin2ItemProperties properties
	{
		get { return m_properties; }
		set
		{
			m_properties = value;
			m_slideItem.text.text = value.name;
			m_slideItem.item.mesh.texture = value.texture;
		}
	}

	public syvelinIGui3dLogin2Controller loginItem { get { return m_loginItem; } set { m_loginItem = value; } }
	public bool isInEditMode { get { return m_isInEditMode; } }
	public syvelinIGui3dButtonController slideItem { get { return m_slideItem; } }
	public syvelinIGui3dButtonController favoriteItem { get { return m_favoriteItem; } }
	public syvelinIGui3dButtonController editItem { get { return m_editItem; } }
	public syvelinLogin2ItemOnLoginCallback onLoginCallback { get { return m_onLoginCallback; } set { m_onLoginCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		m_behaviour = behaviour;
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.isEmpty = true;
		m_item.onSizeChangedCallback += (oObject, newSize, previousSize) => { Update(); };
		m_item.onLayerChangedCallback += (oObject, previousLayer) => { m_slideItem.item.layer = m_favoriteItem.item.layer = m_editItem.item.layer = oObject.layer; };

		m_editItem = create_button("edit", _gameObject.transform, m_zHeight);
		m_editItem.item.mesh.color = syvelinGui3dSystem.skin.alertColor;
		m_editItem.text.text = "Edit";
		m_editItem.onClickedCallback += on_edit_clicked;

		m_slideItem = create_button("slide", _gameObject.transform, m_zHeight * 2f);
		m_slideItem.item.selectionCallbacks.lostClickIfDragged = true;
		m_slideItem.item.selectionCallbacks.onDownCallback += (oData) => { m_downX = oData.position.x; };
		m_slideItem.item.selectionCallbacks.onDragStartCallback += on_slide_drag_start;
		m_slideItem.onClickedCallback += on_slide_clicked;

		m_favoriteItem = create_button("favorite", m_slideItem.item.transform, m_zHeight);
		m_favoriteItem.onClickedCallback += (oBtn) => { if (m_loginItem != null) m_loginItem.SetLoginFavorite(this); };
	}

	public void onDestroy()
	{
		m_item.Term();
	}

	/// <summary>
	/// Slide as large as the item; edit button (square) at its right end; favorite button (square) at the left end of the slide
	/// </summary>
	public void Update()
	{
		Vector3 _size = m_item.size;
		Vector3 _square = new Vector3(_size.y, _size.y, 0f);
		m_slideItem.item.size = new Vector3(_size.x, _size.y, 0f);
		m_editItem.item.size = _square;
		m_editItem.item.transform.localPosition = new Vector3(_size.x - _size.y, 0f, m_zHeight);
		m_favoriteItem.item.size = _square;
		m_favoriteItem.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_slideItem.Update();
		m_editItem.Update();
		m_favoriteItem.Update();
	}

	/// <summary>
	/// Slides the login closed
	/// </summary>
	public void ExitFromEditMode()
	{
		if (!m_isInEditMode)
		{
			return;
		}
		m_behaviour.StopCoroutine("co_open");
		m_behaviour.StartCoroutine("co_close");
	}

	// called by the co_open coroutine of the behaviour when the slide starts to open
	public void onStartEditModeCallback()
	{
		m_isInEditMode = true;
	}

	// called by the co_close coroutine of the behaviour when the slide is closed
	public void onEndEditModeCallback()
	{
		m_isInEditMode = false;
	}

	private syvelinIGui3dButtonController create_button(string name, Transform parent, float z)
	{
		syvelinIGui3dButtonController _button = syvelinGui3dSystem.Create3dButton().syvelinController;
		_button.item.name = name;
		_button.item.transform.parent = parent;
		_button.item.transform.localPosition = new Vector3(0f, 0f, z);
		_button.item.layer = m_item.layer;
		return _button;
	}

	private void on_slide_clicked(syvelinIGui3dButtonController oBtn)
	{
		if (m_isInEditMode)
		{
			ExitFromEditMode();
			return;
		}
		if (m_onLoginCallback != null) m_onLoginCallback(this);
	}

	// a drag to the left opens the slide
	private void on_slide_drag_start(syvelinSelectionManager.SelectionData oData)
	{
		if (!m_isInEditMode && oData.position.x < m_downX)
		{
			m_behaviour.StartCoroutine("co_open");
		}
	}

	private void on_edit_clicked(syvelinIGui3dButtonController oBtn)
	{
		if (m_loginItem == null)
		{
			return;
		}
		m_loginItem.sharedItemView.Show(this);
		ExitFromEditMode();
	}
}
