using System.Collections.Generic;
using UnityEngine;

//
//  Button matrix: xCount by yCount buttons laid out in a grid over the item, the first row on top
//
public class syvelinGui3dButtonMatrixProController : syvelinGui3dButtonMatrixProController<syvelinIGui3dButtonProController>, syvelinIGui3dButtonMatrixProController
{
	public syvelinGui3dButtonMatrixProController() : base(() => syvelin.Unity.Gui.System.CreateButton()) { }
}

//
//  Grid of the buttons that createButton makes
//
public class syvelinGui3dButtonMatrixProController<T> : syvelinIGui3dBaseController where T : class, syvelinIGui3dBaseController
{
	private System.Func<T>								m_createButton;
	private syvelinGui3dItem							m_item;
	private syvelinGui3dMeshText						m_text;
	private float										m_zHeight = -0.001f;
	private byte										m_xCount;
	private byte										m_yCount;
	private List<T>									m_buttons = new List<T>();

	/// <summary>
	/// Item of the matrix
	/// </summary>
	public syvelinIGui3dItem item { get { return m_item; } }

	public syvelinGui3dButtonMatrixProController(System.Func<T> createButton)
	{
		m_createButton = createButton;
	}

	/// <summary>
	/// Text of the matrix
	/// </summary>
	public syvelinIGui3dMeshText text { get { return m_text; } }
	/// <summary>
	/// Height of the buttons over the item
	/// </summary>
	public float zHeight { get { return m_zHeight; } }

	/// <summary>
	/// Number of buttons
	/// </summary>
	public int count { get { return m_buttons.Count; } }
	/// <summary>
	/// Buttons on a row
	/// </summary>
	public byte xCount { get { return m_xCount; } }
	/// <summary>
	/// Buttons on a column
	/// </summary>
	public byte yCount { get { return m_yCount; } }
	/// <summary>
	/// Buttons on the longer side of the matrix
	/// </summary>
	public byte maxCount { get { return m_xCount > m_yCount ? m_xCount : m_yCount; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.backgroundTexture;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { foreach (T _button in m_buttons) _button.item.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { foreach (T _button in m_buttons) _button.item.transparency = transparency; };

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
	/// Replaces the buttons with a new grid of xCount by yCount buttons
	/// </summary>
	public void CreateMatrix(byte xCount, byte yCount)
	{
		foreach (T _button in m_buttons)
		{
			GameObject.Destroy(_button.item.gameObject);
		}
		m_buttons.Clear();
		m_xCount = xCount;
		m_yCount = yCount;
		for (int i = 0; i < xCount * yCount; i++)
		{
			T _button = m_createButton();
			_button.item.name = "button" + i;
			_button.item.transform.parent = m_item.transform;
			_button.item.layer = m_item.layer;
			m_buttons.Add(_button);
		}
		Update();
	}

	/// <summary>
	/// Button at id, null when there is none
	/// </summary>
	public T GetButton(int id)
	{
		return id >= 0 && id < m_buttons.Count ? m_buttons[id] : null;
	}

	/// <summary>
	/// Id of the button, -1 when it is not in the matrix
	/// </summary>
	public int GetButtonID(T btn)
	{
		return m_buttons.IndexOf(btn);
	}

	/// <summary>
	/// Sizes the item to the largest matrix of square buttons inside maxSize
	/// </summary>
	public void BestFit(Vector3 maxSize)
	{
		if (m_xCount == 0 || m_yCount == 0)
		{
			return;
		}
		float _side = Mathf.Min(maxSize.x / m_xCount, maxSize.y / m_yCount);
		m_item.size = new Vector3(_side * m_xCount, _side * m_yCount, 0f);
	}

	public void Update()
	{
		m_text.containerSize = m_item.size;
		m_text.Update();
		m_item.mesh.Update();
		if (m_xCount == 0 || m_yCount == 0)
		{
			return;
		}
		Vector3 _size = new Vector3(m_item.size.x / m_xCount, m_item.size.y / m_yCount, 0f);
		for (int i = 0; i < m_buttons.Count; i++)
		{
			int _x = i % m_xCount, _y = i / m_xCount;
			T _button = m_buttons[i];
			_button.item.transform.localPosition = new Vector3(_x * _size.x, -_y * _size.y, m_zHeight);
			_button.item.transform.localRotation = Quaternion.identity;
			_button.item.size = _size;
			_button.Update();
		}
	}
}
