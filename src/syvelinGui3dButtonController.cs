/*
 * Drives an older-style button on a gui item. onAwake wraps the object's box collider in an item,
 * passes its down, up, clicked and lost selection events on to the button's own callbacks with the
 * button as sender, and adds a label child at a small z offset. A size change reruns Update, which
 * picks the normal or selected texture, fits the label to the item and rebuilds the mesh. Layer
 * and transparency changes of the item are copied to the label.
 */
using UnityEngine;

//
//  Button of the older 3d gui: a mesh with a texture for the normal and the selected state
//  and a label; down, up, clicked and lost are handed on to its callbacks
//
public class syvelinGui3dButtonController : syvelinIGui3dButtonController
{
	private syvelinGui3dItem				m_item;
	private syvelinGui3dMeshText			m_text;
	/// <summary>
	/// Local z offset of the label from the item's plane.
	/// </summary>
	private float							m_zHeight = -0.001f;
	private bool							m_selected;
	private Texture2D						m_texture;
	private Texture2D						m_textureSelected;

	private syvelinButtonOnDownCallback		m_onDownCallback;
	private syvelinButtonOnUpCallback		m_onUpCallback;
	private syvelinButtonOnLostCallback		m_onLostCallback;
	private syvelinButtonOnClickedCallback	m_onClickedCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_text; } }
	public float zHeight { get { return m_zHeight; } }

	/// <summary>
	/// The selected button shows textureSelected at the next Update
	/// </summary>
	public bool selected { get { return m_selected; } set { m_selected = value; } }
	public Texture2D texture { get { return m_texture; } set { m_texture = value; } }
	public Texture2D textureSelected { get { return m_textureSelected; } set { m_textureSelected = value; } }

	public syvelinButtonOnDownCallback onDownCallback { get { return m_onDownCallback; } set { m_onDownCallback = value; } }
	public syvelinButtonOnUpCallback onUpCallback { get { return m_onUpCallback; } set { m_onUpCallback = value; } }
	public syvelinButtonOnLostCallback onLostCallback { get { return m_onLostCallback; } set { m_onLostCallback = value; } }
	public syvelinButtonOnClickedCallback onClickedCallback { get { return m_onClickedCallback; } set { m_onClickedCallback = value; } }

	public void onAwake(GameObject oObj)
	{
		m_item = new syvelinGui3dItem();
		m_item.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelinGui3dSystem.backgroundColor;
		m_item.onLayerChangedCallback += (oObject, previousLayer) => { m_text.gameObject.layer = oObject.layer; };
		m_item.onSizeChangedCallback += (oObject, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { m_text.transparency = transparency; };
		// Each handler drops the selection data and reads the callback field when the event fires,
		// so callbacks assigned after onAwake still take effect.
		m_item.selectionCallbacks.onDownCallback += (oData) => { if (m_onDownCallback != null) m_onDownCallback(this); };
		m_item.selectionCallbacks.onUpCallback += (oData) => { if (m_onUpCallback != null) m_onUpCallback(this); };
		m_item.selectionCallbacks.onClickedCallback += (oData) => { if (m_onClickedCallback != null) m_onClickedCallback(this); };
		m_item.selectionCallbacks.onLostCallback += (oData) => { if (m_onLostCallback != null) m_onLostCallback(this); };

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.fontSize = syvelinGui3dSystem.fontSize;
		m_text.color = syvelinGui3dSystem.fontColor;
		m_text.transform.parent = oObj.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_text.gameObject.layer = oObj.layer;
	}

	public void onDestroy()
	{
		// The label goes first, then the item it is parented to.
		m_text.Term();
		m_item.Term();
	}

	public void Update()
	{
		// With selected set but no selected texture, the normal texture is used. When that is null
		// too, the mesh keeps the texture it already had.
		Texture2D _texture = m_selected && m_textureSelected != null ? m_textureSelected : m_texture;
		if (_texture != null)
		{
			m_item.mesh.texture = _texture;
		}
		// Size changes are routed here, so the label box tracks the item size.
		m_text.containerSize = m_item.size;
		m_text.Update();
		m_item.mesh.Update();
	}
}
