using System.Collections.Generic;
using UnityEngine;

//
//  Mesh of a chart: columns of stacked steps, a line, a line of mixed colors or the area under a line;
//  the points are in canvas units (x right, y up from the origin) scaled to the size
//
public class syvelinGui3dMeshChart : syvelinGui3dMesh, syvelinIGui3dMeshChart
{
	private class Bar
	{
		public float		width;
		public float		space;
		public float[]		heights = new float[0];
		public Color[]		colors = new Color[0];
	}

	// thickness of the lines in canvas units
	public static float lineWidth = 0.01f;

	private Vector3				m_canvasSize = Vector3.one;
	private EChartType			m_eType = EChartType.Column;
	private List<Bar>			m_bars = new List<Bar>();
	private Vector3[]			m_positions = new Vector3[0];
	private Color[]				m_colors = new Color[0];

	private List<Vector3>		m_vertices = new List<Vector3>();
	private List<Color>			m_vertexColors = new List<Color>();
	private List<int>			m_triangles = new List<int>();

	public Transform transform { get { return gameObject.transform; } }
	public Vector3 canvasSize { get { return m_canvasSize; } set { m_canvasSize = value; } }
	public EChartType eType { get { return m_eType; } set { m_eType = value; } }

	public new void Init(GameObject oObj = null)
	{
		base.Init(oObj != null ? oObj : new GameObject("chart"));
		Update();
	}

	/// <summary>
	/// A line whose segments blend the colors of their two points
	/// </summary>
	public void SetMixedLine(Vector3[] positions, Color[] colors)
	{
		m_positions = positions;
		m_colors = colors;
	}

	/// <summary>
	/// A line whose segments take the color of their first point
	/// </summary>
	public void SetLine(Vector3[] positions, Color[] colors)
	{
		m_positions = positions;
		m_colors = colors;
	}

	public void SetAreaLine(Vector3[] positions, Color color)
	{
		m_positions = positions;
		m_colors = new Color[] { color };
	}

	/// <summary>
	/// barsCount columns: each with the space before it, its width and barsSteps[n] stacked steps,
	/// whose heights and colors follow each other in barsStepsHeight and barsStepsColors
	/// </summary>
	public void SetColumn(int barsCount, int[] barsSteps, float[] spacesBetweenBars, float[] widthBars, float[] barsStepsHeight, Color[] barsStepsColors)
	{
		SetBars(barsCount);
		int _cursor = 0;
		for (int n = 0; n < barsCount; n++)
		{
			SetBarProperties(n, widthBars[n], spacesBetweenBars[n], barsSteps[n]);
			for (int i = 0; i < barsSteps[n]; i++, _cursor++)
			{
				SetBarStepProperties(n, i, barsStepsHeight[_cursor], barsStepsColors[_cursor]);
			}
		}
	}

	public void SetBars(int nBars)
	{
		m_bars.Clear();
		for (int n = 0; n < nBars; n++)
		{
			m_bars.Add(new Bar());
		}
	}

	public void SetBarProperties(int idBar, float width, float space, int steps)
	{
		Bar _bar = m_bars[idBar];
		_bar.width = width;
		_bar.space = space;
		_bar.heights = new float[steps];
		_bar.colors = new Color[steps];
	}

	public void SetBarStepProperties(int idBar, int idStep, float height, Color color)
	{
		m_bars[idBar].heights[idStep] = height;
		m_bars[idBar].colors[idStep] = color;
	}

	public void Clear()
	{
		m_bars.Clear();
		m_positions = new Vector3[0];
		m_colors = new Color[0];
		mesh.Clear();
	}

	/// <summary>
	/// Builds the mesh of the chart type from the data
	/// </summary>
	public new void Update()
	{
		m_vertices.Clear();
		m_vertexColors.Clear();
		m_triangles.Clear();
		if (!isEmpty)
		{
			switch (m_eType)
			{
				case EChartType.Column:
					build_columns();
					break;
				case EChartType.AreaLine:
					build_area();
					break;
				default:
					build_line(m_eType == EChartType.MixedLine);
					break;
			}
		}
		Mesh _mesh = mesh;
		_mesh.Clear();
		_mesh.vertices = m_vertices.ToArray();
		_mesh.colors = m_vertexColors.ToArray();
		_mesh.triangles = m_triangles.ToArray();
		_mesh.RecalculateNormals();
		_mesh.RecalculateBounds();
	}

	private void build_columns()
	{
		float _x = 0f;
		foreach (Bar _bar in m_bars)
		{
			_x += _bar.space;
			float _y = 0f;
			for (int i = 0; i < _bar.heights.Length; i++)
			{
				add_quad(new Vector3(_x, _y, 0f), new Vector3(_x, _y + _bar.heights[i], 0f), new Vector3(_x + _bar.width, _y, 0f), new Vector3(_x + _bar.width, _y + _bar.heights[i], 0f), _bar.colors[i], _bar.colors[i]);
				_y += _bar.heights[i];
			}
			_x += _bar.width;
		}
	}

	private void build_line(bool bMixed)
	{
		for (int i = 0; i + 1 < m_positions.Length; i++)
		{
			Vector3 _a = m_positions[i], _b = m_positions[i + 1];
			Vector3 _side = Vector3.Cross(_b - _a, Vector3.forward).normalized * lineWidth * 0.5f;
			Color _colorA = point_color(i), _colorB = bMixed ? point_color(i + 1) : _colorA;
			add_quad(_a - _side, _a + _side, _b - _side, _b + _side, _colorA, _colorB);
		}
	}

	private void build_area()
	{
		for (int i = 0; i + 1 < m_positions.Length; i++)
		{
			Vector3 _a = m_positions[i], _b = m_positions[i + 1];
			add_quad(new Vector3(_a.x, 0f, 0f), _a, new Vector3(_b.x, 0f, 0f), _b, point_color(0), point_color(0));
		}
	}

	private Color point_color(int i)
	{
		return m_colors.Length == 0 ? color : m_colors[Mathf.Min(i, m_colors.Length - 1)];
	}

	// quad of four canvas points, scaled to the size; the first two take colorA, the last two colorB
	private void add_quad(Vector3 a0, Vector3 a1, Vector3 b0, Vector3 b1, Color colorA, Color colorB)
	{
		int _start = m_vertices.Count;
		Vector3 _scale = new Vector3(size.x / m_canvasSize.x, size.y / m_canvasSize.y, 1f);
		m_vertices.Add(Vector3.Scale(a0, _scale));
		m_vertices.Add(Vector3.Scale(a1, _scale));
		m_vertices.Add(Vector3.Scale(b0, _scale));
		m_vertices.Add(Vector3.Scale(b1, _scale));
		m_vertexColors.Add(colorA);
		m_vertexColors.Add(colorA);
		m_vertexColors.Add(colorB);
		m_vertexColors.Add(colorB);
		m_triangles.AddRange(new int[] { _start, _start + 1, _start + 2, _start + 2, _start + 1, _start + 3 });
	}
}
