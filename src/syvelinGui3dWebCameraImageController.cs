/*
 * Shows the web camera image on the item's mesh, cropped to a centred part of the texture given by
 * visibleArea, which holds fractions of the full width and height. Update turns that area into the
 * mesh's texture size and offset, and it runs on every resize and every change of visibleArea.
 * Resize swaps in a new camera texture and keeps it playing if the old one was. CreateTexture2D
 * copies the same centred area out of the camera pixels into a new texture.
 */
using UnityEngine;

//
//  Image of the web camera: the camera texture on the mesh of the item, showing the visible area
//  (part of the texture, centered)
//
public class syvelinGui3dWebCameraImageController : syvelinIGui3dWebCameraImageController
{
	private syvelinGui3dItem			m_item;
	private float						m_zHeight = 0f;
	private WebCamTexture				m_texture;
	private Color						m_colorBars = Color.black;
	/// <summary>
	/// Fractions from 0 to 1 of the width and height that are shown; one means the whole image.
	/// </summary>
	private Vector2						m_visibleArea = Vector2.one;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return null; } }
	public float zHeight { get { return m_zHeight; } }

	public Color colorBars { get { return m_colorBars; } set { m_colorBars = value; } }
	public bool isPlaying { get { return m_texture.isPlaying; } }
	public Vector2 visibleArea { get { return m_visibleArea; } set { m_visibleArea = value; Update(); } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_texture = new WebCamTexture();
		m_item.mesh.textureWebCam = m_texture;
		m_item.onSizeChangedCallback += (oObject, newSize, previousSize) => { Update(); };
	}

	public void onDestroy()
	{
		m_texture.Stop();
		m_item.Term();
	}

	public void onUpdate()
	{
	}

	public void Update()
	{
		m_item.mesh.textureSize = m_visibleArea;
		// The offset centres the area. For an area of (0.5, 1), the offset is (0.25, 0), so a
		// quarter is cut from each side.
		m_item.mesh.textureOffset = (Vector2.one - m_visibleArea) * 0.5f;
		m_item.mesh.Update();
	}

	/// <summary>
	/// A new camera texture of w x h pixels
	/// </summary>
	public void Resize(int w, int h, int fps = 15)
	{
		// The playing state is read before Stop, so the new texture can resume only if the old one
		// was running.
		bool _playing = m_texture.isPlaying;
		m_texture.Stop();
		m_texture = new WebCamTexture();
		m_texture.width = w;
		m_texture.height = h;
		// The mesh gets the new texture, because it still refers to the old one.
		m_item.mesh.textureWebCam = m_texture;
		if (_playing) m_texture.Play();
	}

	public void Play()
	{
		m_texture.Play();
	}

	public void Stop()
	{
		m_texture.Stop();
	}

	/// <summary>
	/// Copy of the camera image, of its visible area only when bVisibleArea
	/// </summary>
	public Texture2D CreateTexture2D(bool bVisibleArea = true)
	{
		Vector2 _area = bVisibleArea ? m_visibleArea : Vector2.one;
		// Max keeps at least one pixel in each direction. A 640 x 480 camera with an area of (0.5,
		// 0.5) gives 320 x 240.
		int _w = Mathf.Max(1, (int)(m_texture.width * _area.x)), _h = Mathf.Max(1, (int)(m_texture.height * _area.y));
		// The start corner centres the crop. In the example above it is x 160, y 120.
		int _x0 = (m_texture.width - _w) / 2, _y0 = (m_texture.height - _h) / 2;
		Color32[] _source = m_texture.GetPixels32();
		Color32[] _pixels = new Color32[_w * _h];
		for (int y = 0; y < _h; y++)
		{
			// GetPixels32 returns rows one after another, so each row of the crop is one span of
			// _w pixels, beginning at column _x0 of source row _y0 + y.
			System.Array.Copy(_source, (_y0 + y) * m_texture.width + _x0, _pixels, y * _w, _w);
		}
		Texture2D _texture = new Texture2D(_w, _h);
		_texture.SetPixels32(_pixels);
		_texture.Apply();
		return _texture;
	}
}
