using UnityEngine;

//
//  Scroll bar: a track along one side of a visible area and a handle whose length and place
//  show which part of the content is visible; it only shows, it takes no input
//
public class syvelinGui3dScrollBarProController : syvelinIGui3dScrollBarProController
{
	private syvelinGui3dItem				m_item;
	private syvelinGui3dMeshText			m_text;
	private syvelinGui3dMesh				m_handle;
	private float							m_zHeight = -0.001f;
	private EScrollBarOrientation			m_orientation = EScrollBarOrientation.RightVertical;
	private float							m_thickness = 0.05f;
	private Vector3							m_visibleArea = Vector3.one;
	private Vector3							m_contentArea = Vector3.one;
	private float							m_position;

	/// <summary>The 3d item of the track</summary>
	public syvelinIGui3dItem item { get { return m_item; } }
	/// <summary>The text of the scroll bar</summary>
	public syvelinIGui3dMeshText text { get { return m_text; } }
	/// <summary>Depth of the handle over the track</summary>
	public float zHeight { get { return m_zHeight; } }

	/// <summary>Side of the visible area that the bar lies on</summary>
	public EScrollBarOrientation orientation { get { return m_orientation; } set { m_orientation = value; } }
	/// <summary>Width of the bar across its length</summary>
	public float thickness { get { return m_thickness; } set { m_thickness = value; } }
	/// <summary>Size of the area that shows the content</summary>
	public Vector3 visibleArea { get { return m_visibleArea; } set { m_visibleArea = value; } }
	/// <summary>Size of the whole content</summary>
	public Vector3 contentArea { get { return m_contentArea; } set { m_contentArea = value; } }
	/// <summary>Scrolled part of the content, 0 at the start and 1 at the end</summary>
	public float position { get { return m_position; } set { m_position = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.backgroundTexture;
		m_item.isInteractive = false;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { m_text.gameObject.layer = m_handle.gameObject.layer = oObj.layer; };
		m_item.onTransparencyCallback += (transparency) => { m_text.transparency = m_handle.transparency = transparency; };

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.transform.parent = _gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_text.gameObject.layer = _gameObject.layer;

		m_handle = new syvelinGui3dMesh();
		m_handle.Init(new GameObject("handle"));
		m_handle.color = syvelin.Unity.Gui.System.skin.selectionColor;
		m_handle.gameObject.transform.parent = _gameObject.transform;
		m_handle.gameObject.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_handle.gameObject.layer = _gameObject.layer;
	}

	public void onDestroy()
	{
		m_text.Term();
		m_handle.Term();
		m_item.Term();
	}

	/// <summary>
	/// Puts the track on its side of the visible area and the handle on the visible part
	/// </summary>
	public void Update()
	{
		bool _vertical = m_orientation == EScrollBarOrientation.RightVertical || m_orientation == EScrollBarOrientation.LeftVertical;
		float _visible = _vertical ? m_visibleArea.y : m_visibleArea.x;
		float _content = Mathf.Max(_vertical ? m_contentArea.y : m_contentArea.x, _visible);
		float _handle = _content > 0f ? _visible * _visible / _content : 0f;
		float _offset = (_visible - _handle) * m_position;
		float _side = (_vertical ? m_visibleArea.x : m_visibleArea.y) - m_thickness;
		Vector3 _localPosition = m_item.transform.localPosition;
		switch (m_orientation)
		{
			case EScrollBarOrientation.RightVertical: _localPosition.x = _side; _localPosition.y = 0f; break;
			case EScrollBarOrientation.LeftVertical: _localPosition.x = 0f; _localPosition.y = 0f; break;
			case EScrollBarOrientation.BottomHorizontal: _localPosition.x = 0f; _localPosition.y = -_side; break;
			case EScrollBarOrientation.TopHorizontal: _localPosition.x = 0f; _localPosition.y = 0f; break;
		}
		m_item.transform.localPosition = _localPosition;
		m_item.size = _vertical ? new Vector3(m_thickness, _visible, 0f) : new Vector3(_visible, m_thickness, 0f);

		m_handle.size = _vertical ? new Vector3(m_thickness, _handle, 0f) : new Vector3(_handle, m_thickness, 0f);
		m_handle.gameObject.transform.localPosition = new Vector3(_vertical ? 0f : _offset, _vertical ? -_offset : 0f, m_zHeight);
		m_handle.Update();

		m_text.containerSize = m_item.size;
		m_text.Update();
	}
}
