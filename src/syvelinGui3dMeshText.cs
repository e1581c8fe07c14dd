/*
 * Turns a string into a sized quad placed in a container. shown_text picks what is displayed: the
 * placeholder, a password mask or the text. layout splits that into lines and can wrap them.
 * MeasureText sizes the lines with a fixed width per glyph, and Update anchors that box in the
 * container, stores it as textBounds and rebuilds one quad over it. Init must run first, since
 * Update does nothing without a game object. Only the text setter rebuilds at once; color and
 * transparency only retint the material, and the other setters wait for the next Update.
 */
using System.Collections.Generic;
using UnityEngine;
using ArabicSupport;

//
//  Graphic state of a text mesh, saved by id and set back
//
public class syvelinGui3dMeshTextGraphicState
{
	/// <summary>
	/// Copied by SaveCurrentGraphicStateAs and written back by SetGraphicState; text, anchor and
	/// container size are not part of a state.
	/// </summary>
	public Color		color;
	public float		fontSize;
	public FontStyle	fontStyle;
	public float		transparency;
}

//
//  Text of a 3d item: lays the text out in its container (anchor, offset, overflow, password, placeholder)
//  and keeps a quad over the laid out text
//
public class syvelinGui3dMeshText : syvelinIGui3dMeshText
{
	/// <summary>
	/// Both modes act only when overflow is false: AddNewLine wraps lines in layout, Continue clips
	/// the measured width in Update.
	/// </summary>
	public enum EOverFlow
	{
		AddNewLine,
		Continue
	}

	// the texts are shown right to left
	public static bool isArabic = false;

	// width of a glyph for a font size of 1
	private const float		GLYPH_WIDTH = 0.6f;

	private GameObject			m_gameObject;
	private MeshFilter			m_filter;
	private MeshRenderer		m_renderer;
	private Vector3				m_containerSize = Vector3.one;
	private Vector3				m_offset = Vector3.zero;
	private Color				m_color = Color.white;
	private Color				m_colorPlaceholder = Color.gray;
	private bool				m_overflow = true;
	private EOverFlow			m_eOverflow = EOverFlow.Continue;
	private Vector3				m_overflowScale = Vector3.one;
	private bool				m_editable;
	private bool				m_password;
	private string				m_textPlaceholder = string.Empty;
	private string				m_text = string.Empty;
	private Bounds				m_textBounds;
	private float				m_lineSpacing = 1f;
	private float				m_fontSize = 0.2f;
	private float				m_fontResolution = 32f;
	private FontStyle			m_fontStyle = FontStyle.Normal;
	private FontStyle			m_fontStylePlaceholder = FontStyle.Italic;
	private TextAnchor			m_anchor = TextAnchor.MiddleCenter;
	private float				m_transparency = 1f;
	/// <summary>
	/// One state per id; saving under an id already used replaces the earlier state.
	/// </summary>
	private Dictionary<int, syvelinGui3dMeshTextGraphicState> m_states = new Dictionary<int, syvelinGui3dMeshTextGraphicState>();
	private syvelinGui3dMeshTextOnGraphicStateSavedCallback m_onGraphicStateSaved;

	public GameObject gameObject { get { return m_gameObject; } }
	public Transform transform { get { return m_gameObject.transform; } }
	public Vector3 containerSize { get { return m_containerSize; } set { m_containerSize = value; } }
	public Vector3 offset { get { return m_offset; } set { m_offset = value; } }
	public Color color { get { return m_color; } set { m_color = value; update_material(); } }
	public Color colorPlaceholder { get { return m_colorPlaceholder; } set { m_colorPlaceholder = value; } }
	public bool overflow { get { return m_overflow; } set { m_overflow = value; } }
	public EOverFlow eOverflow { get { return m_eOverflow; } set { m_eOverflow = value; } }
	public Vector3 overflowScale { get { return m_overflowScale; } set { m_overflowScale = value; } }
	public bool editable { get { return m_editable; } set { m_editable = value; } }
	public bool password { get { return m_password; } set { m_password = value; } }
	public string textPlaceholder { get { return m_textPlaceholder; } set { m_textPlaceholder = value ?? string.Empty; } }
	public string text { get { return m_text; } set { m_text = value ?? string.Empty; Update(); } }
	public Bounds textBounds { get { return m_textBounds; } }
	public float lineSpacing { get { return m_lineSpacing; } set { m_lineSpacing = value; } }
	public float fontSize { get { return m_fontSize; } set { m_fontSize = value; } }
	public float fontResolution { get { return m_fontResolution; } set { m_fontResolution = value; } }
	public FontStyle fontStyle { get { return m_fontStyle; } set { m_fontStyle = value; } }
	public FontStyle fontStylePlaceholder { get { return m_fontStylePlaceholder; } set { m_fontStylePlaceholder = value; } }
	public TextAnchor anchor { get { return m_anchor; } set { m_anchor = value; } }
	public float transparency { get { return m_transparency; } set { m_transparency = value; update_material(); } }
	public syvelinGui3dMeshTextOnGraphicStateSavedCallback onGraphicStateSaved { get { return m_onGraphicStateSaved; } set { m_onGraphicStateSaved = value; } }

	public void Init(GameObject oObj = null)
	{
		m_gameObject = oObj != null ? oObj : new GameObject("text");
		m_filter = m_gameObject.AddComponent<MeshFilter>();
		m_renderer = m_gameObject.AddComponent<MeshRenderer>();
		// Each text gets its own copy of the skin's font material, so tinting one text leaves the
		// skin material and other texts unchanged.
		m_renderer.material = new Material(syvelin.Unity.Gui.System.skin.fontMaterial);
		m_fontStyle = syvelin.Unity.Gui.System.skin.fontStyle;
		// Runs after the renderer exists, so update_material can tint it.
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

	/// <summary>
	/// Estimates the size without font metrics: widest line times fontSize times GLYPH_WIDTH, by
	/// line count times fontSize times lineSpacing. For "abc\nde" at fontSize 0.2 this gives
	/// 3*0.2*0.6 = 0.36 by 2*0.2*1 = 0.4.
	/// </summary>
	public Vector3 MeasureText(string text)
	{
		List<string> _lines = layout(text ?? string.Empty);
		int _columns = 0;
		foreach (string _line in _lines)
		{
			_columns = Mathf.Max(_columns, _line.Length);
		}
		return new Vector3(_columns * m_fontSize * GLYPH_WIDTH, _lines.Count * m_fontSize * m_lineSpacing, 0f);
	}

	public void Update()
	{
		if (m_gameObject == null)
		{
			return;
		}
		Vector3 _size = MeasureText(shown_text());
		// Continue clips the width here; AddNewLine has already wrapped inside layout.
		if (!m_overflow && m_eOverflow == EOverFlow.Continue)
		{
			_size.x = Mathf.Min(_size.x, m_containerSize.x * m_overflowScale.x);
		}

		// anchor in the container
		Vector3 _center = Vector3.zero;
		// TextAnchor runs from UpperLeft (0) to LowerRight (8) in rows of three, so %3 gives
		// left/center/right and /3 gives upper/middle/lower.
		int _column = (int)m_anchor % 3;
		int _row = (int)m_anchor / 3;
		// Left and right anchors put the box against that edge: for a container 2 wide and text
		// 0.6 wide, column 0 gives -1 + 0.3 = -0.7.
		_center.x = _column == 0 ? -m_containerSize.x * 0.5f + _size.x * 0.5f : _column == 2 ? m_containerSize.x * 0.5f - _size.x * 0.5f : 0f;
		_center.y = _row == 0 ? m_containerSize.y * 0.5f - _size.y * 0.5f : _row == 2 ? -m_containerSize.y * 0.5f + _size.y * 0.5f : 0f;
		// The offset is mirrored for right anchors so it still pushes inwards. The half-container
		// shift moves the origin to the container's top-left corner, so MiddleCenter lands at
		// (w/2, -h/2).
		_center += (_column == 2 ? -m_offset : m_offset) + new Vector3(m_containerSize.x * 0.5f, -m_containerSize.y * 0.5f, 0f);
		m_textBounds = new Bounds(_center, _size);

		Mesh _mesh = m_filter.mesh;
		_mesh.Clear();
		// When there is no text and no placeholder the width is 0, so the mesh stays cleared.
		if (_size.x > 0f)
		{
			Vector3 _min = m_textBounds.min, _max = m_textBounds.max;
			_mesh.vertices = new Vector3[] { new Vector3(_min.x, _min.y, 0f), new Vector3(_min.x, _max.y, 0f), new Vector3(_max.x, _min.y, 0f), new Vector3(_max.x, _max.y, 0f) };
			_mesh.uv = new Vector2[] { Vector2.zero, new Vector2(0f, 1f), new Vector2(1f, 0f), Vector2.one };
			_mesh.triangles = new int[] { 0, 1, 2, 2, 1, 3 };
			_mesh.RecalculateBounds();
		}
		update_material();
	}

	public void SaveCurrentGraphicStateAs(int id)
	{
		syvelinGui3dMeshTextGraphicState _state = new syvelinGui3dMeshTextGraphicState();
		_state.color = m_color;
		_state.fontSize = m_fontSize;
		_state.fontStyle = m_fontStyle;
		_state.transparency = m_transparency;
		// The callback runs after the state is stored, so it can already read it back with
		// GetGraphicState.
		m_states[id] = _state;
		if (m_onGraphicStateSaved != null)
		{
			m_onGraphicStateSaved(this, id);
		}
	}

	public void SetGraphicState(int id)
	{
		syvelinGui3dMeshTextGraphicState _state;
		// An unknown id changes nothing and does not rebuild.
		if (!m_states.TryGetValue(id, out _state))
		{
			return;
		}
		m_color = _state.color;
		m_fontSize = _state.fontSize;
		m_fontStyle = _state.fontStyle;
		m_transparency = _state.transparency;
		// The quad is rebuilt because the restored font size changes the measured size.
		Update();
	}

	public syvelinGui3dMeshTextGraphicState GetGraphicState(int id)
	{
		syvelinGui3dMeshTextGraphicState _state;
		m_states.TryGetValue(id, out _state);
		// Gives null for an id never saved, otherwise the stored object itself, so changing its
		// fields changes what SetGraphicState later restores.
		return _state;
	}

	// the text as it is shown: the placeholder when empty, masked when a password, fixed when arabic
	private string shown_text()
	{
		// The placeholder wins whenever the text is empty. The mask keeps the text's length, and
		// the Arabic fix applies only to visible real text.
		if (m_text.Length == 0)
		{
			return m_textPlaceholder;
		}
		if (m_password)
		{
			return new string(syvelin.Unity.Gui.System.skin.fontPasswordChar, m_text.Length);
		}
		return isArabic ? ArabicFixer.Fix(m_text) : m_text;
	}

	// lines of the text; a line longer than the container goes on a new line when the overflow adds lines
	private List<string> layout(string text)
	{
		List<string> _lines = new List<string>(text.Split('\n'));
		// Returns the lines unwrapped unless overflow is off with AddNewLine and the font size is
		// positive.
		if (m_overflow || m_eOverflow != EOverFlow.AddNewLine || m_fontSize <= 0f)
		{
			return _lines;
		}
		// At least one column, so the loop below always ends; a container 2 wide at fontSize 0.2
		// gives 2 / 0.12 = 16 columns.
		int _columns = Mathf.Max(1, (int)(m_containerSize.x * m_overflowScale.x / (m_fontSize * GLYPH_WIDTH)));
		List<string> _wrapped = new List<string>();
		foreach (string _line in _lines)
		{
			string _rest = _line;
			// Cuts at the column count with no regard for words: "abcdefghij" with 4 columns
			// becomes "abcd", "efgh", "ij".
			while (_rest.Length > _columns)
			{
				_wrapped.Add(_rest.Substring(0, _columns));
				_rest = _rest.Substring(_columns);
			}
			_wrapped.Add(_rest);
		}
		return _wrapped;
	}

	private void update_material()
	{
		if (m_renderer == null || m_renderer.material == null)
		{
			return;
		}
		// The placeholder colour is used whenever the text is empty, even if the placeholder is
		// empty too; transparency scales its alpha.
		Color _color = m_text.Length == 0 ? m_colorPlaceholder : m_color;
		_color.a *= m_transparency;
		m_renderer.material.color = _color;
	}
}
