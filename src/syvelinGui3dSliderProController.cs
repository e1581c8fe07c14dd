using UnityEngine;

//
//  Slider: a handler button on a track; a press or a drag on the track or on the handler moves
//  the handler to the pointer; the value goes from min to max in steps of step (any value when 0)
//
public class syvelinGui3dSliderProController : syvelinIGui3dSliderProController
{
	private syvelinGui3dItem					m_item;
	private syvelinGui3dMeshText				m_text;
	private syvelinGui3dMesh					m_area;
	private syvelinGui3dMesh					m_filledArea;
	private syvelinIGui3dButtonProController	m_handler;
	private float								m_zHeight = -0.001f;
	private float								m_position;
	private float								m_min = 0f;
	private float								m_max = 1f;
	private float								m_step = 0f;

	private syvelinGui3dSliderProEvent			m_onChangeCallback;

	/// <summary>The 3d item of the slider</summary>
	public syvelinIGui3dItem item { get { return m_item; } }
	/// <summary>The text of the slider</summary>
	public syvelinIGui3dMeshText text { get { return m_text; } }
	/// <summary>Depth of the handler over the slider</summary>
	public float zHeight { get { return m_zHeight * 3f; } }

	/// <summary>The button that shows the position on the track</summary>
	public syvelinIGui3dButtonProController handler { get { return m_handler; } }
	/// <summary>The value, from min to max</summary>
	public float value { get { return m_min + m_position * (m_max - m_min); } }
	/// <summary>The position on the track, from 0 to 1</summary>
	public float position { get { return m_position; } }

	/// <summary>The value at the start of the track</summary>
	public float min { get { return m_min; } set { m_min = value; } }
	/// <summary>The value at the end of the track</summary>
	public float max { get { return m_max; } set { m_max = value; } }
	/// <summary>The values are min plus a multiple of step; any value when 0</summary>
	public float step { get { return m_step; } set { m_step = value; } }

	/// <summary>Colour of the track</summary>
	public Color areaColor { get { return m_area.color; } set { m_area.color = value; } }
	/// <summary>Colour of the track up to the handler</summary>
	public Color filledAreaColor { get { return m_filledArea.color; } set { m_filledArea.color = value; } }

	public syvelinGui3dSliderProEvent onChangeCallback { get { return m_onChangeCallback; } set { m_onChangeCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.backgroundTexture;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { m_text.gameObject.layer = m_area.gameObject.layer = m_filledArea.gameObject.layer = m_handler.item.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { m_text.transparency = m_area.transparency = m_filledArea.transparency = m_handler.item.transparency = transparency; };
		m_item.selectionCallbacks.onDownCallback += on_pointer;
		m_item.selectionCallbacks.onMoveCallback += on_pointer;

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.transform.parent = _gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_text.gameObject.layer = _gameObject.layer;

		m_area = create_mesh("area", syvelin.Unity.Gui.System.skin.itemBackgroundColor, m_zHeight);
		m_filledArea = create_mesh("filledArea", syvelin.Unity.Gui.System.skin.selectionColor, m_zHeight * 2f);

		m_handler = syvelin.Unity.Gui.System.CreateButton();
		m_handler.item.name = "handler";
		m_handler.label = string.Empty;
		m_handler.item.transform.parent = _gameObject.transform;
		m_handler.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight * 3f);
		m_handler.item.selectionCallbacks.onDownCallback += on_pointer;
		m_handler.item.selectionCallbacks.onMoveCallback += on_pointer;
	}

	public void onDestroy()
	{
		m_text.Term();
		m_area.Term();
		m_filledArea.Term();
		m_item.Term();
	}

	/// <summary>Moves the handler to a position from 0 to 1</summary>
	public void SetPosition(float position)
	{
		position = Mathf.Clamp01(position);
		if (m_step > 0f && m_max != m_min)
		{
			float _steps = (m_max - m_min) / m_step;
			position = Mathf.Clamp01(Mathf.Round(position * _steps) / _steps);
		}
		if (position == m_position)
		{
			return;
		}
		m_position = position;
		Update();
		if (m_onChangeCallback != null) m_onChangeCallback(this);
	}

	/// <summary>Moves the handler to a value from min to max</summary>
	public void SetValue(float value)
	{
		SetPosition(m_max != m_min ? (value - m_min) / (m_max - m_min) : 0f);
	}

	/// <summary>
	/// Lays the track across the item, the filled track up to the handler and the handler, as high as the item, on the position
	/// </summary>
	public void Update()
	{
		Vector3 _size = m_item.size;
		float _track = _size.x - _size.y;
		m_area.size = new Vector3(_track, _size.y * 0.25f, 0f);
		m_area.gameObject.transform.localPosition = syvelinGui3dItem.FromCentre(new Vector3(0f, 0f, m_area.gameObject.transform.localPosition.z), _size, m_area.size);
		m_area.Update();
		m_filledArea.size = new Vector3(_track * m_position, _size.y * 0.25f, 0f);
		m_filledArea.gameObject.transform.localPosition = syvelinGui3dItem.FromCentre(new Vector3(-_track * 0.5f + _track * m_position * 0.5f, 0f, m_zHeight * 2f), _size, m_filledArea.size);
		m_filledArea.Update();
		m_handler.item.size = new Vector3(_size.y, _size.y, 0f);
		m_handler.item.transform.localPosition = syvelinGui3dItem.FromCentre(new Vector3(-_track * 0.5f + _track * m_position, 0f, m_zHeight * 3f), _size, m_handler.item.size);
		m_text.containerSize = _size;
		m_text.Update();
		m_item.mesh.Update();
	}

	private syvelinGui3dMesh create_mesh(string name, Color color, float z)
	{
		syvelinGui3dMesh _mesh = new syvelinGui3dMesh();
		_mesh.Init(new GameObject(name));
		_mesh.color = color;
		_mesh.gameObject.transform.parent = m_item.transform;
		_mesh.gameObject.transform.localPosition = new Vector3(0f, 0f, z);
		_mesh.gameObject.layer = m_item.layer;
		return _mesh;
	}

	// the handler goes under the pointer
	private void on_pointer(syvelinSelectionManager.SelectionData oData)
	{
		Vector3 _local = m_item.transform.InverseTransformPoint(oData.camera.ScreenToWorldPoint(oData.position));
		float _track = m_item.size.x - m_item.size.y;
		SetPosition(_track > 0f ? (_local.x - m_item.size.y * 0.5f) / _track : 0f);
	}
}
