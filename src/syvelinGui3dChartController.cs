using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

//
//  Chart of the older 3d gui: one or more chart meshes over the background of the item, from its bottom
//  left corner (top left when vertical), with the values between min and max on the height, and texts
//
public class syvelinGui3dChartController : syvelinIGui3dChartController
{
	private syvelinGui3dItem					m_item;
	private float								m_zHeight = -0.01f;
	private List<syvelinGui3dMeshChart>			m_charts = new List<syvelinGui3dMeshChart>();
	private int									m_current;
	private List<syvelinGui3dMeshText>			m_texts = new List<syvelinGui3dMeshText>();
	private EChartOrientation					m_eOrientation = EChartOrientation.Horizontal;
	private float								m_scale = 1f;
	private float								m_min = 0f;
	private float								m_max = 1f;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return null; } }
	public float zHeight { get { return m_zHeight; } }

	/// <summary>
	/// The current chart mesh (SetCurrentChart)
	/// </summary>
	public syvelinIGui3dMeshChart meshChart { get { return m_charts[m_current]; } }
	public EChartOrientation eOrientation { get { return m_eOrientation; } set { m_eOrientation = value; } }
	public Color backgroundColor { get { return m_item.mesh.color; } set { m_item.mesh.color = value; } }
	/// <summary>
	/// Part of the item that the charts fill, from their corner
	/// </summary>
	public float scale { get { return m_scale; } set { m_scale = value; } }
	public float min { get { return m_min; } set { m_min = value; } }
	public float max { get { return m_max; } set { m_max = value; } }

	public void onAwake(GameObject oObj)
	{
		m_item = new syvelinGui3dItem();
		m_item.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelinGui3dSystem.backgroundColor;
		m_item.onSizeChangedCallback += (oObject, newSize, previousSize) => { Update(); };
		m_item.onLayerChangedCallback += (oObject, previousLayer) => { on_layer(oObject.layer); };
		SetChartsCount(1);
	}

	public void onDestroy()
	{
		ClearText();
		SetChartsCount(0);
		m_item.Term();
	}

	public void SetChartsCount(int count)
	{
		while (m_charts.Count > count)
		{
			m_charts[m_charts.Count - 1].Term();
			m_charts.RemoveAt(m_charts.Count - 1);
		}
		while (m_charts.Count < count)
		{
			syvelinGui3dMeshChart _chart = new syvelinGui3dMeshChart();
			_chart.Init();
			_chart.color = syvelinGui3dSystem.fontColor;
			_chart.transform.parent = m_item.transform;
			_chart.gameObject.layer = m_item.layer;
			m_charts.Add(_chart);
		}
		m_current = Mathf.Clamp(m_current, 0, Mathf.Max(0, count - 1));
	}

	public void SetCurrentChart(int id)
	{
		m_current = Mathf.Clamp(id, 0, m_charts.Count - 1);
	}

	public void ClearText()
	{
		foreach (syvelinGui3dMeshText _text in m_texts)
		{
			_text.Term();
		}
		m_texts.Clear();
	}

	/// <summary>
	/// Adds a text at a position of the chart canvas (x 0..1, y min..max)
	/// </summary>
	public void AddText(string strText, Vector3 position, Color color, Vector3 rotation, TextAnchor eAnchor, FontStyle eStyle, int fontSize = -1)
	{
		syvelinGui3dMeshText _text = new syvelinGui3dMeshText();
		_text.Init();
		_text.gameObject.layer = m_item.layer;
		_text.transform.parent = m_item.transform;
		_text.transform.localPosition = canvas_to_local(new Vector3(position.x, position.y - m_min, 0f)) + new Vector3(0f, 0f, m_zHeight * 2f);
		_text.transform.localRotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
		_text.containerSize = Vector3.zero;
		_text.anchor = eAnchor;
		_text.fontStyle = eStyle;
		_text.fontSize = syvelinGui3dSystem.fontSize;
		if (fontSize > 0)
		{
			_text.fontResolution = fontSize;
		}
		_text.color = color;
		_text.text = strText;
		m_texts.Add(_text);
	}

	/// <summary>
	/// Builds the current chart from json: { "type": EChartType name, "min", "max",
	///   "values": [ [ step, ... ] per column ] or [ y, ... ] for the lines, "colors": [ "RRGGBBAA" per step or per point ],
	///   "labels": [ text under each column or point ] }
	/// </summary>
	public void BuildFromJsonData(string strJsonData)
	{
		JSONNode _json = JSON.Parse(strJsonData);
		syvelinGui3dMeshChart _chart = m_charts[m_current];
		_chart.eType = (EChartType)System.Enum.Parse(typeof(EChartType), _json["type"], true);
		m_min = to_float(_json["min"]);
		m_max = to_float(_json["max"]);
		JSONNode _values = _json["values"];
		JSONNode _colors = _json["colors"];
		int _count = _values.Count;
		float _part = 1f / (_count * 2f);
		if (_chart.eType == EChartType.Column)
		{
			_chart.SetBars(_count);
			for (int n = 0; n < _count; n++)
			{
				JSONNode _steps = _values[n];
				_chart.SetBarProperties(n, _part, n == 0 ? _part * 0.5f : _part, _steps.Count);
				float _bottom = m_min;
				for (int i = 0; i < _steps.Count; i++)
				{
					float _top = to_float(_steps[i]);
					_chart.SetBarStepProperties(n, i, _top - _bottom, syvelinMathUtility.ColorFromHex(_colors[Mathf.Min(i, _colors.Count - 1)]));
					_bottom = _top;
				}
			}
		}
		else
		{
			Vector3[] _positions = new Vector3[_count];
			Color[] _pointColors = new Color[_count];
			for (int n = 0; n < _count; n++)
			{
				_positions[n] = new Vector3(_part * (2 * n + 1), to_float(_values[n]) - m_min, 0f);
				_pointColors[n] = syvelinMathUtility.ColorFromHex(_colors[Mathf.Min(n, _colors.Count - 1)]);
			}
			if (_chart.eType == EChartType.AreaLine) _chart.SetAreaLine(_positions, _pointColors[0]);
			else if (_chart.eType == EChartType.Line) _chart.SetLine(_positions, _pointColors);
			else _chart.SetMixedLine(_positions, _pointColors);
		}
		ClearText();
		JSONNode _labels = _json["labels"];
		for (int n = 0; n < _labels.Count; n++)
		{
			AddText(_labels[n], new Vector3(_part * (2 * n + 1), m_min, 0f), syvelinGui3dSystem.fontColor, Vector3.zero, TextAnchor.UpperCenter, FontStyle.Normal);
		}
		Update();
	}

	/// <summary>
	/// Lays the charts out over the item and rebuilds them
	/// </summary>
	public void Update()
	{
		m_item.mesh.Update();
		bool _vertical = m_eOrientation == EChartOrientation.Vertical;
		Vector3 _size = m_item.size * m_scale;
		foreach (syvelinGui3dMeshChart _chart in m_charts)
		{
			_chart.size = _vertical ? new Vector3(_size.y, _size.x, 0f) : _size;
			_chart.canvasSize = new Vector3(1f, m_max - m_min, 1f);
			_chart.transform.localPosition = canvas_to_local(Vector3.zero) + new Vector3(0f, 0f, m_zHeight);
			_chart.transform.localRotation = Quaternion.Euler(0f, 0f, _vertical ? -90f : 0f);
			_chart.Update();
		}
	}

	// canvas point (x 0..1, y 0..max-min) to the item: from the bottom left corner, or the top left one turned when vertical
	private Vector3 canvas_to_local(Vector3 point)
	{
		Vector3 _size = m_item.size * m_scale;
		float _x = point.x, _y = m_max > m_min ? point.y / (m_max - m_min) : 0f;
		if (m_eOrientation == EChartOrientation.Vertical)
		{
			return new Vector3(_y * _size.x, -_x * _size.y, 0f);
		}
		return new Vector3(_x * _size.x, (_y - 1f) * _size.y, 0f);
	}

	private void on_layer(int layer)
	{
		foreach (syvelinGui3dMeshChart _chart in m_charts) _chart.gameObject.layer = layer;
		foreach (syvelinGui3dMeshText _text in m_texts) _text.gameObject.layer = layer;
	}

	private static float to_float(JSONNode node)
	{
		return float.Parse(node.Value, CultureInfo.InvariantCulture);
	}
}
