/*
 * Draws one textured quad per 3d item. syvelinGui3dMesh puts a MeshFilter, a MeshRenderer and its
 * own material on a game object. Update rebuilds vertices and UVs from size times scale, then
 * update_material pushes color and texture. Most setters only store their value, so a change shows
 * after the next Update; color, transparency and the three texture setters push to the material at
 * once. syvelinGui3dMeshGraphicState is a snapshot of color, texture, texture rect, transparency
 * and the empty flag, kept under an int id and restored with SetGraphicState.
 */
using System.Collections.Generic;
using UnityEngine;

//
//  Graphic state of a mesh, saved by id and set back
//
public class syvelinGui3dMeshGraphicState
{
	public Color		color;
	public Texture2D	texture;
	public Vector2		textureSize;
	public Vector2		textureOffset;
	public float		transparency;
	public bool			isEmpty;
}

//
//  Quad mesh of a 3d item, its top left corner on its game object
//
public class syvelinGui3dMesh : syvelinIGui3dMesh
{
	private GameObject			m_gameObject;
	private MeshFilter			m_filter;
	private MeshRenderer		m_renderer;
	private Vector3				m_size = Vector3.one;
	private Vector3				m_scale = Vector3.one;
	private bool				m_isEmpty;
	private bool				m_isTrasparent = true;
	private bool				m_isColored = true;
	private Color				m_color = Color.white;
	private Color				m_alphaColor = Color.white;
	private Color				m_maskColor = Color.white;
	private float				m_maskColorWeight;
	private float				m_transparency = 1f;
	private Texture2D			m_texture;
	private WebCamTexture		m_textureWebCam;
	private RenderTexture		m_textureRender;
	/// <summary>
	/// When set, m_uv replaces the UVs computed from the texture rect, and the UV rotation is not
	/// applied to it.
	/// </summary>
	private Vector2[]			m_uv;
	private Vector2[]			m_uv1;
	private Vector2				m_textureSize = Vector2.one;
	private Vector2				m_textureOffset = Vector2.zero;
	/// <summary>
	/// Degrees about z, set by RotateUV and applied to the computed UVs at the next Update.
	/// </summary>
	private float				m_uvRotation;
	private int					m_cornerMask;
	private int					m_cornerResolution;
	private float				m_cornerRadius;
	/// <summary>
	/// One state per id; saving again under the same id replaces it.
	/// </summary>
	private Dictionary<int, syvelinGui3dMeshGraphicState> m_states = new Dictionary<int, syvelinGui3dMeshGraphicState>();
	private syvelinGui3dMeshOnGraphicStateSavedCallback m_onGraphicStateSaved;

	public GameObject gameObject { get { return m_gameObject; } }
	public Vector3 size { get { return m_size; } set { m_size = value; } }
	public Vector3 scale { get { return m_scale; } set { m_scale = value; } }
	public bool isEmpty { get { return m_isEmpty; } set { m_isEmpty = value; } }
	public bool isTrasparent { get { return m_isTrasparent; } set { m_isTrasparent = value; } }
	public bool isColored { get { return m_isColored; } set { m_isColored = value; } }
	public Color color { get { return m_color; } set { m_color = value; update_material(); } }
	public Color alphaColor { get { return m_alphaColor; } set { m_alphaColor = value; } }
	public Color maskColor { get { return m_maskColor; } set { m_maskColor = value; } }
	public float maskColorWeight { get { return m_maskColorWeight; } set { m_maskColorWeight = value; } }
	public float transparency { get { return m_transparency; } set { m_transparency = value; update_material(); } }
	public Texture2D texture { get { return m_texture; } set { m_texture = value; update_material(); } }
	public WebCamTexture textureWebCam { get { return m_textureWebCam; } set { m_textureWebCam = value; update_material(); } }
	public RenderTexture textureRender { get { return m_textureRender; } set { m_textureRender = value; update_material(); } }
	public Vector2[] uv { get { return m_uv; } set { m_uv = value; } }
	public Vector2[] uv1 { get { return m_uv1; } set { m_uv1 = value; } }
	public Vector2 textureSize { get { return m_textureSize; } set { m_textureSize = value; } }
	public Vector2 textureOffset { get { return m_textureOffset; } set { m_textureOffset = value; } }
	public int cornerMask { get { return m_cornerMask; } set { m_cornerMask = value; } }
	public int cornerResolution { get { return m_cornerResolution; } set { m_cornerResolution = value; } }
	public float cornerRadius { get { return m_cornerRadius; } set { m_cornerRadius = value; } }
	public Mesh mesh { get { return m_filter.mesh; } }
	public syvelinGui3dMeshOnGraphicStateSavedCallback onGraphicStateSaved { get { return m_onGraphicStateSaved; } set { m_onGraphicStateSaved = value; } }

	public void Init(GameObject oObj = null)
	{
		// Without a given object a new one named "mesh" is made; Term destroys either one.
		m_gameObject = oObj != null ? oObj : new GameObject("mesh");
		m_filter = m_gameObject.GetComponent<MeshFilter>();
		if (m_filter == null)
		{
			m_filter = m_gameObject.AddComponent<MeshFilter>();
		}
		m_renderer = m_gameObject.GetComponent<MeshRenderer>();
		if (m_renderer == null)
		{
			m_renderer = m_gameObject.AddComponent<MeshRenderer>();
		}
		// A new material instance per mesh, so color and texture changes here do not reach the
		// skin's shared material.
		m_renderer.material = new Material(syvelin.Unity.Gui.System.skin.rgbaUvMaterial);
		// Update reads m_filter and m_renderer, so it must run after both are set.
		Update();
	}

	public void Term()
	{
		if (m_gameObject != null)
		{
			GameObject.Destroy(m_gameObject);
		}
		m_gameObject = null;
	}

	public void Update()
	{
		Mesh _mesh = m_filter.mesh;
		// Clearing first makes an empty mesh draw nothing; the early return also skips
		// update_material.
		_mesh.Clear();
		if (m_isEmpty)
		{
			return;
		}
		// Example: size (2, 1) and scale (0.5, 1) give a 1 by 1 quad with vertices 0 (0, -1), 1
		// (0, 0), 2 (1, -1), 3 (1, 0): the top left corner is on the game object and the quad
		// grows to +x and -y.
		Vector3 _size = new Vector3(m_size.x * m_scale.x, m_size.y * m_scale.y, 0f);
		_mesh.vertices = new Vector3[] { new Vector3(0f, -_size.y, 0f), Vector3.zero, new Vector3(_size.x, -_size.y, 0f), new Vector3(_size.x, 0f, 0f) };
		Vector2[] _uv = m_uv;
		if (_uv == null)
		{
			// One UV per vertex: bottom left gets the offset, top right gets offset + size; offset
			// (0, 0) and size (1, 1) map the whole texture.
			_uv = new Vector2[] { m_textureOffset, m_textureOffset + new Vector2(0f, m_textureSize.y), m_textureOffset + new Vector2(m_textureSize.x, 0f), m_textureOffset + m_textureSize };
			if (m_uvRotation != 0f)
			{
				Vector2 _center = m_textureOffset + m_textureSize * 0.5f;
				Quaternion _rotation = Quaternion.Euler(0f, 0f, m_uvRotation);
				for (int i = 0; i < _uv.Length; i++)
				{
					// Each corner turns about the centre of the texture rect, so the rotated rect
					// stays centred on the same spot.
					_uv[i] = _center + (Vector2)(_rotation * (Vector3)(_uv[i] - _center));
				}
			}
		}
		_mesh.uv = _uv;
		if (m_uv1 != null)
		{
			// The mesh was cleared, so without m_uv1 it has no second UV set.
			_mesh.uv2 = m_uv1;
		}
		// Two triangles, 0-1-2 and 2-1-3, share the edge from vertex 1 to vertex 2.
		_mesh.triangles = new int[] { 0, 1, 2, 2, 1, 3 };
		_mesh.RecalculateNormals();
		_mesh.RecalculateBounds();
		update_material();
	}

	public void RotateUV(float eulerAngle)
	{
		m_uvRotation = eulerAngle;
	}

	public void SaveCurrentGraphicStateAs(int id)
	{
		syvelinGui3dMeshGraphicState _state = new syvelinGui3dMeshGraphicState();
		_state.color = m_color;
		_state.texture = m_texture;
		_state.textureSize = m_textureSize;
		_state.textureOffset = m_textureOffset;
		_state.transparency = m_transparency;
		_state.isEmpty = m_isEmpty;
		m_states[id] = _state;
		if (m_onGraphicStateSaved != null)
		{
			// The callback runs after the state is stored, so it can read it back with
			// GetGraphicState.
			m_onGraphicStateSaved(this, id);
		}
	}

	public void SetGraphicState(int id)
	{
		syvelinGui3dMeshGraphicState _state;
		// An unknown id leaves the mesh unchanged.
		if (!m_states.TryGetValue(id, out _state))
		{
			return;
		}
		m_color = _state.color;
		m_texture = _state.texture;
		m_textureSize = _state.textureSize;
		m_textureOffset = _state.textureOffset;
		m_transparency = _state.transparency;
		m_isEmpty = _state.isEmpty;
		// Fields are assigned directly, so the material is refreshed only through Update; a
		// restored empty state leaves the material's color as it was.
		Update();
	}

	public syvelinGui3dMeshGraphicState GetGraphicState(int id)
	{
		syvelinGui3dMeshGraphicState _state;
		// Returns null for an unknown id.
		m_states.TryGetValue(id, out _state);
		return _state;
	}

	private void update_material()
	{
		// Setters can run before Init, when there is no renderer yet.
		if (m_renderer == null || m_renderer.material == null)
		{
			return;
		}
		// With isColored off the color is white, so the texture shows its own colors; the alpha is
		// then multiplied by transparency, e.g. 0.8 * 0.5 = 0.4.
		Color _color = m_isColored ? m_color : Color.white;
		_color.a *= m_transparency;
		m_renderer.material.color = _color;
		// A render texture wins over a webcam texture, which wins over the Texture2D.
		m_renderer.material.mainTexture = m_textureRender != null ? (Texture)m_textureRender : m_textureWebCam != null ? (Texture)m_textureWebCam : m_texture;
	}
}
