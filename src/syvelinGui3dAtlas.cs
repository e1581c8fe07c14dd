/*
 * Maps icon names to cells of a grid of equal icons and turns a cell into a uv scale and offset; a
 * name that was never registered gets cell 0.
 */
using System.Collections.Generic;
using UnityEngine;

//
//  Texture atlas of icons of the same size: Get(name) gives (size.x, size.y, offset.x, offset.y) in uv units
//
public class syvelinGui3dAtlas
{
	private Texture2D					m_texture;
	private Vector2						m_iconSize;
	private Dictionary<string, int>		m_names = new Dictionary<string, int>();

	public Texture2D texture { get { return m_texture; } }

	public syvelinGui3dAtlas(Texture2D texture, Vector2 iconSize)
	{
		m_texture = texture;
		m_iconSize = iconSize;
	}

	public void RegisterName(string name, int index)
	{
		m_names[name] = index;
	}

	public Vector4 Get(string name)
	{
		int _index;
		if (!m_names.TryGetValue(name, out _index))
		{
			_index = 0;
		}
		float _w = m_texture != null && m_texture.width > 0 ? m_texture.width : m_iconSize.x;
		float _h = m_texture != null && m_texture.height > 0 ? m_texture.height : m_iconSize.y;
		int _columns = Mathf.Max(1, (int)(_w / m_iconSize.x));
		float _sx = m_iconSize.x / _w;
		float _sy = m_iconSize.y / _h;
		// Cells run left to right and rows from the top, while uv y grows upward: a 256 by 256
		// texture with 64 pixel icons gives index 5 as (0.25, 0.25, 0.25, 0.5).
		return new Vector4(_sx, _sy, (_index % _columns) * _sx, 1f - (_index / _columns + 1) * _sy);
	}
}
