using UnityEngine;

//
//  Colour picker: a colour wheel with a draggable handle on top and a 6 by 2 matrix of preset
//  buttons under it. Dragging the handle sets hue (its direction) and saturation (its distance
//  from the centre); a click on a preset sets its colour, a long down saves the current colour in it
//
public class syvelinGui3dColorProController : syvelinIGui3dColorProController
{
	// part of the item height taken by the presets
	private const float PRESETS_HEIGHT = 0.3f;

	private syvelinGui3dItem							m_item;
	private syvelinGui3dMeshText						m_text;
	private float										m_zHeight = -0.002f;
	private syvelinGui3dMeshColorCircle					m_circle;
	private syvelinIGui3dButtonProController			m_handle;
	private syvelinIGui3dButtonMatrixProController		m_presets;
	private Color[]										m_presetColors = new Color[12];
	private Vector3										m_center;
	private float										m_radius;
	private Color										m_color = Color.black;
	private float										m_hue;
	private float										m_saturation;
	private float										m_brightness = 1f;

	private syvelinGui3dColorProEvent					m_onColorChangeCallback;
	private syvelinGui3dColorProPresetEvent				m_onColorPresetChangeCallback;

	/// <summary>
	/// Item of the colour picker
	/// </summary>
	public syvelinIGui3dItem item { get { return m_item; } }
	/// <summary>
	/// Text of the colour picker
	/// </summary>
	public syvelinIGui3dMeshText text { get { return m_text; } }
	/// <summary>
	/// Height of the handle and the presets over the item
	/// </summary>
	public float zHeight { get { return m_zHeight; } }

	/// <summary>
	/// Current colour
	/// </summary>
	public Color color { get { return m_color; } }
	/// <summary>
	/// Hue of the current colour, 0..1
	/// </summary>
	public float hue { get { return m_hue; } }
	/// <summary>
	/// Saturation of the current colour, 0..1
	/// </summary>
	public float saturation { get { return m_saturation; } }
	/// <summary>
	/// Brightness of the current colour, 0..1
	/// </summary>
	public float brightness { get { return m_brightness; } }

	public syvelinGui3dColorProEvent onColorChangeCallback { get { return m_onColorChangeCallback; } set { m_onColorChangeCallback = value; } }
	public syvelinGui3dColorProPresetEvent onColorPresetChangeCallback { get { return m_onColorPresetChangeCallback; } set { m_onColorPresetChangeCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.backgroundTexture;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { m_text.gameObject.layer = m_circle.gameObject.layer = m_handle.item.layer = m_presets.item.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { m_text.transparency = m_circle.transparency = m_handle.item.transparency = m_presets.item.transparency = transparency; };

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.transform.parent = _gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, -0.001f);
		m_text.gameObject.layer = _gameObject.layer;

		m_circle = new syvelinGui3dMeshColorCircle();
		m_circle.Init();
		m_circle.gameObject.name = "circle";
		m_circle.transform.parent = _gameObject.transform;
		m_circle.transform.localPosition = new Vector3(0f, 0f, -0.001f);
		m_circle.gameObject.layer = _gameObject.layer;

		m_handle = syvelin.Unity.Gui.System.CreateButton();
		m_handle.item.name = "handle";
		m_handle.label = string.Empty;
		m_handle.item.transform.parent = _gameObject.transform;
		m_handle.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_handle.item.isDraggable = true;
		m_handle.item.selectionCallbacks.onDragStartCallback += on_handle_drag;
		m_handle.item.selectionCallbacks.onDragCallback += on_handle_drag;

		m_presets = syvelin.Unity.Gui.System.CreateButtonMatrix();
		m_presets.item.name = "presets";
		m_presets.item.transform.parent = _gameObject.transform;
		m_presets.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_presets.item.mesh.isEmpty = true;
		m_presets.CreateMatrix(6, 2);
		for (int i = 0; i < m_presets.count; i++)
		{
			syvelinIGui3dButtonProController _button = m_presets.GetButton(i);
			_button.label = string.Empty;
			_button.longDown = true;
			_button.onClickedCallback += (sender) => { SetColor(m_presetColors[m_presets.GetButtonID(sender)]); };
			_button.onLongDownCallback += on_preset_save;
			SetPresetColor(i, Color.black);
		}
	}

	public void onDestroy()
	{
		m_circle.Term();
		m_text.Term();
		m_item.Term();
	}

	public void Update()
	{
		Vector3 _size = m_item.size;
		m_text.containerSize = _size;
		m_text.Update();
		m_item.mesh.Update();

		// the wheel in the middle of the part over the presets, the handle a quarter of the wheel
		float _presetsHeight = _size.y * PRESETS_HEIGHT;
		float _side = Mathf.Min(_size.x, _size.y - _presetsHeight) * 0.95f;
		m_center = syvelinGui3dItem.FromCentre(new Vector3(0f, _presetsHeight * 0.5f, m_zHeight), _size, new Vector3(_side * 0.25f, _side * 0.25f, 0f));
		m_circle.transform.localPosition = syvelinGui3dItem.FromCentre(new Vector3(0f, _presetsHeight * 0.5f, -0.001f), _size, new Vector3(_side, _side, 0f));
		m_circle.size = new Vector3(_side, _side, 0f);
		m_circle.Update();
		m_handle.item.size = new Vector3(_side * 0.25f, _side * 0.25f, 0f);
		m_radius = (_side - m_handle.item.size.x) * 0.5f;
		update_handle();

		m_presets.item.size = new Vector3(_size.x, _presetsHeight, 0f);
		m_presets.item.transform.localPosition = new Vector3(0f, _presetsHeight - _size.y, m_zHeight);
		m_presets.Update();
	}

	/// <summary>
	/// Sets the colour (a zero alpha becomes 1) and fires onColorChangeCallback when it changes
	/// </summary>
	public void SetColor(Color color)
	{
		if (m_color == color)
		{
			return;
		}
		if (color.a == 0f)
		{
			color.a = 1f;
		}
		m_color = color;
		HSBColor _hsb = HSBColor.FromColor(color);
		m_hue = _hsb.h;
		m_saturation = _hsb.s;
		m_brightness = _hsb.b;
		update_handle();
		if (m_onColorChangeCallback != null) m_onColorChangeCallback(this, m_color);
	}

	/// <summary>
	/// Sets hue, saturation and brightness (0..1) and fires onColorChangeCallback when they change
	/// </summary>
	public void SetHSB(float h, float s, float b)
	{
		if (h == m_hue && s == m_saturation && b == m_brightness)
		{
			return;
		}
		m_hue = Mathf.Clamp01(h);
		m_saturation = Mathf.Clamp01(s);
		m_brightness = Mathf.Clamp01(b);
		m_color = HSBColor.ToColor(new HSBColor(m_hue, m_saturation, m_brightness));
		update_handle();
		if (m_onColorChangeCallback != null) m_onColorChangeCallback(this, m_color);
	}

	/// <summary>
	/// Sets the colour of the preset id (0..11) without firing onColorPresetChangeCallback
	/// </summary>
	public void SetPresetColor(int id, Color color)
	{
		if (id < 0 || id >= m_presetColors.Length)
		{
			return;
		}
		m_presetColors[id] = color;
		m_presets.GetButton(id).item.mesh.color = color;
	}

	private void on_preset_save(syvelinIGui3dButtonProController sender)
	{
		int _id = m_presets.GetButtonID(sender);
		if (m_presetColors[_id] == m_color)
		{
			return;
		}
		SetPresetColor(_id, m_color);
		if (m_onColorPresetChangeCallback != null) m_onColorPresetChangeCallback(this, _id, m_color);
	}

	// keeps the dragged handle on the wheel and takes hue and saturation from its place; the brightness stays
	private void on_handle_drag(syvelinSelectionManager.SelectionData oData)
	{
		Vector3 _direction = m_handle.item.transform.localPosition - m_center;
		_direction.z = 0f;
		float _distance = _direction.magnitude;
		if (_distance > m_radius)
		{
			_direction = _direction.normalized * m_radius;
		}
		m_handle.item.transform.localPosition = m_center + _direction;
		m_hue = (Mathf.PI + Mathf.Atan2(_direction.y, -_direction.x)) / (Mathf.PI * 2f);
		m_saturation = m_radius > 0f ? Mathf.Clamp01(_distance / m_radius) : 0f;
		Color _color = HSBColor.ToColor(new HSBColor(m_hue, m_saturation, m_brightness));
		m_handle.item.mesh.color = HSBColor.ToColor(new HSBColor(m_hue, m_saturation, 1f));
		if (m_color != _color)
		{
			m_color = _color;
			if (m_onColorChangeCallback != null) m_onColorChangeCallback(this, m_color);
		}
	}

	// puts the handle at the place of hue and saturation, in the colour at full brightness
	private void update_handle()
	{
		float _angle = m_hue * Mathf.PI * 2f + Mathf.PI * 0.5f;
		m_handle.item.transform.localPosition = m_center + new Vector3(Mathf.Sin(_angle), Mathf.Cos(_angle), 0f) * m_radius * m_saturation;
		m_handle.item.mesh.color = HSBColor.ToColor(new HSBColor(m_hue, m_saturation, 1f));
	}
}
