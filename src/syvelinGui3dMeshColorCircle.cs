using UnityEngine;

//
//  Colour wheel mesh with its top left corner on its game object: white in the centre, the hue turning around the
//  rim (right 1, down 0.25, left 0.5, up 0.75) and full saturation on the outer ring of thickness
//
public class syvelinGui3dMeshColorCircle : syvelinIGui3dMeshColorCircle
{
	private GameObject			m_gameObject;
	private MeshFilter			m_filter;
	private MeshRenderer		m_renderer;
	private ushort				m_steps = 64;
	private float				m_thickness = 0.2f;
	private Vector3				m_size = Vector3.one;
	private Color				m_color = Color.white;
	private float				m_transparency = 1f;
	private Vector3[]			m_directions;
	private Color[]				m_colors;

	/// <summary>
	/// Game object of the mesh
	/// </summary>
	public GameObject gameObject { get { return m_gameObject; } }
	/// <summary>
	/// Transform of the mesh
	/// </summary>
	public Transform transform { get { return m_gameObject.transform; } }
	/// <summary>
	/// Segments of the rim, applied by Rebuild
	/// </summary>
	public ushort steps { get { return m_steps; } set { m_steps = value; } }
	/// <summary>
	/// Part of the radius taken by the outer ring, applied by Rebuild
	/// </summary>
	public float thickness { get { return m_thickness; } set { m_thickness = value; } }
	/// <summary>
	/// Size of the wheel, applied by Update
	/// </summary>
	public Vector3 size { get { return m_size; } set { m_size = value; } }
	/// <summary>
	/// Tint of the material
	/// </summary>
	public Color color { get { return m_color; } set { m_color = value; update_material(); } }
	/// <summary>
	/// Transparency of the material
	/// </summary>
	public float transparency { get { return m_transparency; } set { m_transparency = value; update_material(); } }

	public void Init(GameObject oObj = null)
	{
		m_gameObject = oObj != null ? oObj : new GameObject("colorCircle");
		m_filter = m_gameObject.AddComponent<MeshFilter>();
		m_renderer = m_gameObject.AddComponent<MeshRenderer>();
		m_renderer.material = new Material(syvelin.Unity.Gui.System.skin.rgbaUvMaterial);
		Rebuild();
	}

	public void Term()
	{
		if (m_gameObject != null)
		{
			GameObject.Destroy(m_gameObject);
		}
		m_gameObject = null;
	}

	/// <summary>
	/// Builds the directions and the colours of the rim from steps
	/// </summary>
	public void Rebuild()
	{
		m_directions = new Vector3[m_steps + 1];
		m_colors = new Color[m_steps + 1];
		for (int i = 0; i <= m_steps; i++)
		{
			float _hue = (float)i / m_steps;
			float _angle = _hue * Mathf.PI * 2f + Mathf.PI * 0.5f;
			m_directions[i] = new Vector3(Mathf.Sin(_angle), Mathf.Cos(_angle), 0f);
			m_colors[i] = HSBColor.ToColor(new HSBColor(_hue, 1f, 1f));
		}
		Update();
	}

	/// <summary>
	/// Lays the wheel out in its size: a fan from the centre to the inner ring and the outer ring
	/// </summary>
	public void Update()
	{
		int _count = m_directions.Length;
		Vector3[] _vertices = new Vector3[1 + _count * 2];
		Color[] _colors = new Color[_vertices.Length];
		int[] _triangles = new int[(_count - 1) * 9];
		_vertices[0] = new Vector3(m_size.x * 0.5f, -m_size.y * 0.5f, 0f);
		_colors[0] = Color.white;
		for (int i = 0; i < _count; i++)
		{
			Vector3 _outer = Vector3.Scale(m_directions[i], m_size * 0.5f);
			_vertices[1 + i] = _vertices[0] + _outer * (1f - m_thickness);
			_vertices[1 + _count + i] = _vertices[0] + _outer;
			_colors[1 + i] = _colors[1 + _count + i] = m_colors[i];
		}
		for (int i = 0; i < _count - 1; i++)
		{
			int _inner = 1 + i, _outer = 1 + _count + i;
			int[] _quad = new int[] { 0, _inner + 1, _inner, _inner, _inner + 1, _outer, _outer, _inner + 1, _outer + 1 };
			_quad.CopyTo(_triangles, i * 9);
		}
		Mesh _mesh = m_filter.mesh;
		_mesh.Clear();
		_mesh.vertices = _vertices;
		_mesh.colors = _colors;
		_mesh.triangles = _triangles;
		_mesh.RecalculateBounds();
		update_material();
	}

	private void update_material()
	{
		if (m_renderer == null || m_renderer.material == null)
		{
			return;
		}
		Color _color = m_color;
		_color.a *= m_transparency;
		m_renderer.material.color = _color;
	}
}
