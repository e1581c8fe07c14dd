using UnityEngine;

public delegate string syvelinSliderFormatInfoCallback(float value);
public delegate void syvelinSliderOnChangedCallback(float value);

//
//  Slider of the older 3d gui: a track (the item), a knob and an info text; a down or a drag on the track
//  sets the value at the pointer, in steps between min and max, and hands it to onChangedCallback
//
public class syvelinGui3dSliderController : syvelinIGui3dSliderController
{
	private syvelinGui3dItem					m_item;
	private syvelinGui3dItem					m_slider;
	private syvelinGui3dMeshText				m_text;
	private float								m_zHeight = -0.01f;
	private float								m_step = 0.1f;
	private float								m_min = 0f;
	private float								m_max = 1f;
	private float								m_value = 0f;
	private string								m_suffix = string.Empty;
	private bool								m_moveInfoWithSlider;
	private syvelinSliderFormatInfoCallback		m_onFormatInfoCallback;
	private syvelinSliderOnChangedCallback		m_onChangedCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_text; } }
	public float zHeight { get { return m_zHeight; } }

	/// <summary>
	/// The knob, moved along the track at the value
	/// </summary>
	public syvelinIGui3dItem slider { get { return m_slider; } }
	public float range { get { return m_max - m_min; } }
	public float step { get { return m_step; } set { m_step = value; } }
	public float min { get { return m_min; } set { m_min = value; } }
	public float max { get { return m_max; } set { m_max = value; } }
	public string suffix { get { return m_suffix; } set { m_suffix = value; } }
	public bool moveInfoWithSlider { get { return m_moveInfoWithSlider; } set { m_moveInfoWithSlider = value; } }

	/// <summary>
	/// Value kept between min and max on a multiple of step
	/// </summary>
	public float value
	{
		get { return m_value; }
		set
		{
			float _value = Mathf.Clamp(value, m_min, m_max);
			if (m_step > 0f)
			{
				_value = Mathf.Clamp(m_min + (float)syvelinMathUtility.RoundWithStep(_value - m_min, m_step), m_min, m_max);
			}
			m_value = _value;
			Update();
		}
	}

	public syvelinSliderFormatInfoCallback onFormatInfoCallback { get { return m_onFormatInfoCallback; } set { m_onFormatInfoCallback = value; } }
	public syvelinSliderOnChangedCallback onChangedCallback { get { return m_onChangedCallback; } set { m_onChangedCallback = value; } }

	public void onAwake(GameObject oObj)
	{
		m_item = new syvelinGui3dItem();
		m_item.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelinGui3dSystem.backgroundColor;
		m_item.onSizeChangedCallback += (oObject, newSize, previousSize) => { Update(); };
		m_item.onLayerChangedCallback += (oObject, previousLayer) => { m_slider.layer = m_text.gameObject.layer = oObject.layer; };
		m_item.selectionCallbacks.onDownCallback += on_pointer;
		m_item.selectionCallbacks.onMoveCallback += on_pointer;

		GameObject _knob = new GameObject("slider");
		_knob.transform.parent = oObj.transform;
		m_slider = new syvelinGui3dItem();
		m_slider.Init(_knob, null, null);
		m_slider.isInteractive = false;
		m_slider.mesh.color = syvelinGui3dSystem.skin.selectionColor;

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "info";
		m_text.fontSize = syvelinGui3dSystem.fontSize;
		m_text.color = syvelinGui3dSystem.fontColor;
		m_text.transform.parent = oObj.transform;
		m_text.gameObject.layer = oObj.layer;
		Update();
	}

	public void onDestroy()
	{
		m_text.Term();
		m_slider.Term();
		m_item.Term();
	}

	/// <summary>
	/// Places the knob (as high as the track) at the value and writes the info text
	/// </summary>
	public void Update()
	{
		Vector3 _size = m_item.size;
		float _x = -_size.x * 0.5f + GetNormalizedValue() * _size.x;
		m_slider.size = new Vector3(_size.y, _size.y, 0f);
		m_slider.transform.localPosition = syvelinGui3dItem.FromCentre(new Vector3(_x, 0f, m_zHeight), _size, m_slider.size);
		m_text.containerSize = _size;
		m_text.transform.localPosition = new Vector3(m_moveInfoWithSlider ? _x + _size.x * 0.5f : 0f, 0f, m_zHeight * 2f);
		m_text.text = m_onFormatInfoCallback != null ? m_onFormatInfoCallback(m_value) : m_value.ToString() + m_suffix;
		m_item.mesh.Update();
	}

	public float GetNormalizedValue()
	{
		return range > 0f ? syvelinMathUtility.NormalizedValueInRange(m_value, m_min, m_max) : 0f;
	}

	public void SetFromNormalizedValue(float value)
	{
		this.value = m_min + Mathf.Clamp01(value) * range;
	}

	/// <summary>
	/// Sets the value at the point of the track that the ray hit and hands it to onChangedCallback
	/// </summary>
	public void SetValueFromRayCast(RaycastHit hit)
	{
		Vector3 _local = m_item.transform.InverseTransformPoint(hit.point);
		SetFromNormalizedValue(_local.x / m_item.size.x);
		if (m_onChangedCallback != null) m_onChangedCallback(m_value);
	}

	private void on_pointer(syvelinSelectionManager.SelectionData oData)
	{
		RaycastHit _hit = oData.selectionManager.syvelinHitInfo;
		if (_hit.collider != null && _hit.collider.gameObject == m_item.gameObject)
		{
			SetValueFromRayCast(_hit);
		}
	}
}
