/*
 * Creates a "line" child with its own mesh and material in onAwake, then rebuilds that mesh in
 * Update, which runs on every size change of the item. Update turns the size and corner settings
 * into a closed ring of points and widens each point toward the centre into a strip. Setting
 * radius, steps or cornersMask does not rebuild the mesh; Update has to run again.
 */
using System.Collections.Generic;
using UnityEngine;

//
//  Line border: a thin line along the edge of the item's size, its corners rounded with radius in
//  steps segments where cornersMask has their bit (1 top left, 2 top right, 4 bottom right, 8 bottom left)
//
public class syvelinGui3dLineBorderProController : syvelinIGui3dLineBorderProController
{
	private syvelinGui3dItem	m_item;
	private MeshFilter			m_line;
	private float				m_zHeight = -0.001f;
	private float				m_thickness = 0.01f;
	private float				m_radius = 0.05f;
	private int					m_steps = 4;
	private int					m_cornersMask = 15;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return null; } }
	public float zHeight { get { return m_zHeight; } }

	public float radius { get { return m_radius; } set { m_radius = value; } }
	public int steps { get { return m_steps; } set { m_steps = value; } }
	public int cornersMask { get { return m_cornersMask; } set { m_cornersMask = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.isEmpty = true;
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };

		GameObject _line = new GameObject("line");
		_line.layer = _gameObject.layer;
		_line.transform.parent = _gameObject.transform;
		_line.transform.localPosition = Vector3.zero;
		m_line = _line.AddComponent<MeshFilter>();
		// new Material copies the skin material, so the colour set here leaves the shared skin
		// material unchanged.
		_line.AddComponent<MeshRenderer>().material = new Material(syvelin.Unity.Gui.System.skin.rgbaUvMaterial) { color = syvelin.Unity.Gui.System.skin.lineColor };
	}

	public void onDestroy()
	{
		m_item.Term();
	}

	// the outline, clockwise from the top left corner, is laid as a strip of quads m_thickness wide
	public void Update()
	{
		Vector3 _half = m_item.size * 0.5f;
		// The radius is capped at half the shorter side: on a 0.4 by 0.2 item a radius of 0.3
		// becomes 0.1.
		float _radius = Mathf.Min(m_radius, Mathf.Min(_half.x, _half.y));
		Vector2[] _corners = new Vector2[] { new Vector2(-_half.x, _half.y), new Vector2(_half.x, _half.y), new Vector2(_half.x, -_half.y), new Vector2(-_half.x, -_half.y) };
		List<Vector2> _points = new List<Vector2>();
		for (int i = 0; i < 4; i++)
		{
			if ((m_cornersMask & (1 << i)) == 0 || _radius <= 0f)
			{
				_points.Add(_corners[i]);
				continue;
			}
			// The arc centre is the corner moved inward by the radius on both axes: top right
			// (0.2, 0.1) with radius 0.05 gives (0.15, 0.05).
			Vector2 _center = _corners[i] - new Vector2(_corners[i].x > 0f ? _radius : -_radius, _corners[i].y > 0f ? _radius : -_radius);
			// Corner i sweeps 90 degrees down from 180 - 90i, adding steps + 1 points (top left
			// 180 to 90, bottom left -90 to -180), which keeps the ring clockwise; Max(1, ...)
			// avoids dividing by zero when steps is 0.
			float _start = 180f - i * 90f;
			for (int s = 0; s <= m_steps; s++)
			{
				float _angle = (_start - 90f * s / Mathf.Max(1, m_steps)) * Mathf.Deg2Rad;
				_points.Add(_center + new Vector2(Mathf.Cos(_angle), Mathf.Sin(_angle)) * _radius);
			}
		}

		Vector3[] _vertices = new Vector3[_points.Count * 2];
		int[] _triangles = new int[_points.Count * 6];
		for (int i = 0; i < _points.Count; i++)
		{
			Vector2 _inward = -_points[i].normalized * m_thickness;
			_vertices[i * 2] = _points[i];
			_vertices[i * 2 + 1] = _points[i] + _inward;
			// The modulo joins the last point back to the first, closing the ring.
			int _a = i * 2, _b = ((i + 1) % _points.Count) * 2;
			_triangles[i * 6] = _a; _triangles[i * 6 + 1] = _a + 1; _triangles[i * 6 + 2] = _b;
			_triangles[i * 6 + 3] = _b; _triangles[i * 6 + 4] = _a + 1; _triangles[i * 6 + 5] = _b + 1;
		}
		Mesh _mesh = m_line.mesh;
		_mesh.Clear();
		_mesh.vertices = _vertices;
		_mesh.triangles = _triangles;
		_mesh.RecalculateBounds();
	}
}
