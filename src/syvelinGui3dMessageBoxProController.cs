using UnityEngine;

//
//  Message box: a message over a row of up to four buttons, in front of a selection area that covers the screen;
//  a click on a button gives its id to onButtonCallback, a click on the area gives onSelectionAreaCallback
//
public class syvelinGui3dMessageBoxProController : syvelinIGui3dMessageBoxProController
{
	private syvelinGui3dItem							m_item;
	private syvelinGui3dMeshText						m_text;
	private float										m_zHeight = -0.001f;
	private syvelinIGui3dButtonProController			m_selectionArea;
	private syvelinIGui3dButtonProController[]			m_buttons = new syvelinIGui3dButtonProController[4];
	private int											m_lastButtonID = -1;

	private syvelinGui3dMessageBoxProControllerEvent	m_onSelectionAreaCallback;
	private syvelinGui3dMessageBoxProControllerEvent	m_onButtonCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_text; } }
	public float zHeight { get { return m_zHeight; } }

	/// <summary>
	/// the message shown over the buttons
	/// </summary>
	public string message { get { return m_text.text; } set { m_text.text = value; } }

	/// <summary>
	/// color of the area around the box
	/// </summary>
	public Color selectionAreaColor { get { return m_selectionArea.item.mesh.color; } set { m_selectionArea.item.mesh.color = value; } }

	/// <summary>
	/// id of the last button clicked, -1 before
	/// </summary>
	public int lastButtonID { get { return m_lastButtonID; } }

	/// <summary>
	/// the area around the box was clicked
	/// </summary>
	public syvelinGui3dMessageBoxProControllerEvent onSelectionAreaCallback { get { return m_onSelectionAreaCallback; } set { m_onSelectionAreaCallback = value; } }

	/// <summary>
	/// a button was clicked, its id is lastButtonID
	/// </summary>
	public syvelinGui3dMessageBoxProControllerEvent onButtonCallback { get { return m_onButtonCallback; } set { m_onButtonCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.backgroundTexture;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { on_layer_changed(oObj.layer); };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { m_text.transparency = transparency; };

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "message";
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.transform.parent = _gameObject.transform;
		m_text.gameObject.layer = _gameObject.layer;

		m_selectionArea = syvelin.Unity.Gui.System.CreateButton();
		m_selectionArea.item.name = "selectionArea";
		m_selectionArea.item.transform.parent = _gameObject.transform;
		m_selectionArea.item.mesh.color = Color.black * 0.5f;
		m_selectionArea.onClickedCallback += (sender) => { if (m_onSelectionAreaCallback != null) m_onSelectionAreaCallback(this); };
		for (int i = 0; i < m_buttons.Length; i++)
		{
			int _id = i;
			m_buttons[i] = syvelin.Unity.Gui.System.CreateButton();
			m_buttons[i].item.transform.parent = _gameObject.transform;
			m_buttons[i].onClickedCallback += (sender) =>
			{
				m_lastButtonID = _id;
				if (m_onButtonCallback != null) m_onButtonCallback(this);
			};
		}
		SetButtons();
	}

	public void onDestroy()
	{
		m_text.Term();
		m_item.Term();
	}

	/// <summary>
	/// button 0 to 3
	/// </summary>
	public syvelinIGui3dButtonProController GetButton(int id)
	{
		return m_buttons[id];
	}

	/// <summary>
	/// shows the enabled buttons with their names
	/// </summary>
	public void SetButtons(bool enable0 = false, string name0 = "0",
		bool enable1 = false, string name1 = "1",
		bool enable2 = false, string name2 = "2",
		bool enable3 = false, string name3 = "3")
	{
		bool[] _enables = { enable0, enable1, enable2, enable3 };
		string[] _names = { name0, name1, name2, name3 };
		for (int i = 0; i < m_buttons.Length; i++)
		{
			m_buttons[i].item.isActive = _enables[i];
			m_buttons[i].label = _names[i];
		}
	}

	// grows the box to the size that the message and the buttons need
	public void ExpandFromText()
	{
		Vector3 _size = text_size();
		m_item.size = new Vector3(Mathf.Max(_size.x, m_item.size.x), Mathf.Max(_size.y, m_item.size.y), m_item.size.z);
	}

	// sets the box to the size that the message and the buttons need
	public void FitToText()
	{
		m_item.size = text_size();
	}

	// the message over the buttons' row, the enabled buttons side by side, the selection area over the screen behind the box
	public void Update()
	{
		Vector3 _size = m_item.size;
		float _height = button_count() > 0 ? syvelin.Unity.Gui.System.skin.titelBarHeight : 0f;
		m_item.mesh.Update();
		m_text.containerSize = new Vector3(_size.x, _size.y - _height, 0f);
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_text.Update();

		float _width = _size.x / Mathf.Max(1, button_count());
		float _x = 0f;
		foreach (syvelinIGui3dButtonProController _button in m_buttons)
		{
			if (!_button.item.isActive)
			{
				continue;
			}
			_button.item.transform.localPosition = new Vector3(_x, _height - _size.y, m_zHeight);
			_button.item.size = new Vector3(_width, _height, 0f);
			_x += _width;
		}

		syvelinGui3dOrthogonalCamera _camera = syvelin.Unity.Gui.System.mainCamera;
		Vector3 _center = new Vector3(_camera.worldViewMin.x, _camera.worldViewMax.y, 0f);
		_center.z = m_item.transform.position.z - m_zHeight;
		m_selectionArea.item.transform.position = _center;
		m_selectionArea.item.size = new Vector3(_camera.worldViewDelta.x, _camera.worldViewDelta.y, 0f);
	}

	private int button_count()
	{
		int _count = 0;
		foreach (syvelinIGui3dButtonProController _button in m_buttons)
		{
			if (_button.item.isActive) _count++;
		}
		return _count;
	}

	// the message with a margin of a glyph, at least as wide as the buttons' labels
	private Vector3 text_size()
	{
		float _margin = m_text.fontSize;
		Vector3 _size = m_text.MeasureText(m_text.text) + new Vector3(_margin * 2f, _margin * 2f, 0f);
		float _label = 0f;
		foreach (syvelinIGui3dButtonProController _button in m_buttons)
		{
			if (_button.item.isActive) _label = Mathf.Max(_label, _button.text.MeasureText(_button.label).x + _margin * 2f);
		}
		_size.x = Mathf.Max(_size.x, _label * button_count());
		if (button_count() > 0)
		{
			_size.y += syvelin.Unity.Gui.System.skin.titelBarHeight;
		}
		return new Vector3(_size.x, _size.y, 0f);
	}

	// the pop-up layer takes the buttons and the area with the box
	private void on_layer_changed(int layer)
	{
		m_text.gameObject.layer = layer;
		m_selectionArea.item.layer = layer;
		foreach (syvelinIGui3dButtonProController _button in m_buttons)
		{
			_button.item.layer = layer;
		}
	}
}
