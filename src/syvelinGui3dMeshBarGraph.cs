using UnityEngine;

//
//  Mesh of a bar graph: nBars bars side by side (or on a circle); the bars up to the position are lit
//  (alpha max), the others dimmed (alpha min)
//
public class syvelinGui3dMeshBarGraph : syvelinGui3dMesh, syvelinIGui3dMeshBarGraph
{
	// part of a bar left empty between two bars
	private const float			GAP = 0.2f;

	private EBarGraphVisual			m_eMode = EBarGraphVisual.Square;
	private EBarGraphOrientation	m_eOrientation = EBarGraphOrientation.Horizontal;
	private Color[]					m_colors = new Color[0];
	private float					m_alphaMin = 0.2f;
	private float					m_alphaMax = 1f;
	private float					m_position;

	public Transform transform { get { return gameObject.transform; } }
	public EBarGraphVisual eMode { get { return m_eMode; } }
	public EBarGraphOrientation eOrientation { get { return m_eOrientation; } }
	public int barsCount { get { return m_colors.Length; } }

	public new void Init(GameObject oObj = null)
	{
		base.Init(oObj != null ? oObj : new GameObject("barGraph"));
		Rebuild(10);
	}

	public void Rebuild(int nBars, EBarGraphVisual eMode = EBarGraphVisual.Square, EBarGraphOrientation eOrientation = EBarGraphOrientation.Horizontal)
	{
		m_eMode = eMode;
		m_eOrientation = eOrientation;
		m_colors = new Color[nBars];
		SetDefaultColors();
	}

	public void SetAlpha(float min, float max)
	{
		m_alphaMin = min;
		m_alphaMax = max;
		Update();
	}

	/// <summary>
	/// Gives the color to the bars from startBar on
	/// </summary>
	public void SetColor(Color color, int startBar)
	{
		for (int i = Mathf.Max(0, startBar); i < m_colors.Length; i++)
		{
			m_colors[i] = color;
		}
		Update();
	}

	/// <summary>
	/// Lights the bars up to the normalized position
	/// </summary>
	public void SetPosition(float position)
	{
		m_position = Mathf.Clamp01(position);
		Update();
	}

	public void SetDefaultColors()
	{
		SetColor(color, 0);
	}

	public new void Update()
	{
		Mesh _mesh = mesh;
		_mesh.Clear();
		int _bars = m_colors.Length;
		if (isEmpty || _bars == 0)
		{
			return;
		}
		Vector3[] _vertices = new Vector3[_bars * 4];
		Color[] _colors = new Color[_bars * 4];
		int[] _triangles = new int[_bars * 6];
		int _lit = Mathf.RoundToInt(m_position * _bars);
		for (int i = 0; i < _bars; i++)
		{
			bar(i, _bars, _vertices);
			Color _color = m_colors[i];
			_color.a *= i < _lit ? m_alphaMax : m_alphaMin;
			for (int v = 0; v < 4; v++)
			{
				_colors[i * 4 + v] = _color;
			}
			int[] _quad = new int[] { 0, 1, 2, 2, 1, 3 };
			for (int t = 0; t < 6; t++)
			{
				_triangles[i * 6 + t] = i * 4 + _quad[t];
			}
		}
		_mesh.vertices = _vertices;
		_mesh.colors = _colors;
		_mesh.triangles = _triangles;
		_mesh.RecalculateNormals();
		_mesh.RecalculateBounds();
	}

	// the four corners of bar i: along the length for the squares, as a sector of the ring for the circle
	private void bar(int i, int bars, Vector3[] vertices)
	{
		Vector3 _half = size * 0.5f;
		if (m_eMode == EBarGraphVisual.Circle)
		{
			float _radius = Mathf.Min(_half.x, _half.y), _inner = _radius * 0.7f;
			float _a0 = Mathf.PI * 2f * i / bars, _a1 = Mathf.PI * 2f * (i + 1 - GAP) / bars;
			vertices[i * 4 + 0] = new Vector3(Mathf.Sin(_a0) * _inner, Mathf.Cos(_a0) * _inner, 0f);
			vertices[i * 4 + 1] = new Vector3(Mathf.Sin(_a0) * _radius, Mathf.Cos(_a0) * _radius, 0f);
			vertices[i * 4 + 2] = new Vector3(Mathf.Sin(_a1) * _inner, Mathf.Cos(_a1) * _inner, 0f);
			vertices[i * 4 + 3] = new Vector3(Mathf.Sin(_a1) * _radius, Mathf.Cos(_a1) * _radius, 0f);
			return;
		}
		bool _vertical = m_eOrientation == EBarGraphOrientation.Vertical;
		float _length = _vertical ? size.y : size.x, _thickness = _vertical ? size.x : size.y;
		float _step = _length / bars;
		float _height = m_eMode == EBarGraphVisual.SquareIncrease ? (i + 1f) / bars : m_eMode == EBarGraphVisual.SquareDecrease ? (float)(bars - i) / bars : 1f;
		float _start = -_length * 0.5f + i * _step, _end = _start + _step * (1f - GAP);
		float _low = -_thickness * 0.5f, _high = _low + _thickness * _height;
		vertices[i * 4 + 0] = _vertical ? new Vector3(_low, _start, 0f) : new Vector3(_start, _low, 0f);
		vertices[i * 4 + 1] = _vertical ? new Vector3(_high, _start, 0f) : new Vector3(_start, _high, 0f);
		vertices[i * 4 + 2] = _vertical ? new Vector3(_low, _end, 0f) : new Vector3(_end, _low, 0f);
		vertices[i * 4 + 3] = _vertical ? new Vector3(_high, _end, 0f) : new Vector3(_end, _high, 0f);
	}
}
