/*
 * Builds a horizontal bar with a background mesh, a text label and two square buttons parented
 * under it. onAwake sets up all three parts, and Update lays out the buttons at the two ends
 * whenever the item's size changes. Layer and transparency changes on the bar are copied to the
 * label and both buttons, so they always match the bar. onDestroy ends the label and the item.
 */
using UnityEngine;

//
//  Title bar: a label in the middle and two square buttons, one at each end
//
public class syvelinGui3dTitleBarProController : syvelinIGui3dTitleBarProController
{
	private syvelinGui3dItem					m_item;
	private syvelinGui3dMeshText				m_text;
	private syvelinIGui3dButtonProController	m_buttonLeft;
	private syvelinIGui3dButtonProController	m_buttonRight;
	/// <summary>
	/// The label and both buttons share this depth offset from the bar's own plane.
	/// </summary>
	private float								m_zHeight = -0.001f;

	/// <summary>The 3d item of the bar</summary>
	public syvelinIGui3dItem item { get { return m_item; } }
	/// <summary>The text of the label</summary>
	public syvelinIGui3dMeshText text { get { return m_text; } }
	/// <summary>Depth of the label and of the buttons</summary>
	public float zHeight { get { return m_zHeight; } }

	/// <summary>The title</summary>
	public string label { get { return m_text.text; } set { m_text.text = value; } }
	/// <summary>The button at the left end</summary>
	public syvelinIGui3dButtonProController buttonLeft { get { return m_buttonLeft; } }
	/// <summary>The button at the right end</summary>
	public syvelinIGui3dButtonProController buttonRight { get { return m_buttonRight; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.mesh.texture = syvelin.Unity.Gui.System.skin.backgroundTexture;
		// These handlers read m_text and the buttons when they run, not when they are added, so
		// they depend on the parts created further down in this method.
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { m_text.gameObject.layer = m_buttonLeft.item.layer = m_buttonRight.item.layer = oObj.layer; };
		// A resize re-runs the layout, so the buttons and label follow the new size.
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { m_text.transparency = m_buttonLeft.item.transparency = m_buttonRight.item.transparency = transparency; };

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.transform.parent = _gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_text.gameObject.layer = _gameObject.layer;

		m_buttonLeft = create_button("buttonLeft");
		m_buttonRight = create_button("buttonRight");
	}

	public void onDestroy()
	{
		m_text.Term();
		m_item.Term();
	}

	public void Update()
	{
		Vector3 _size = m_item.size;
		// Each button is a square whose side is the bar height. For a bar of 4 x 0.5, both buttons
		// are 0.5 x 0.5, the left one sits at x 0 and the right one at x 3.5.
		m_buttonLeft.item.size = m_buttonRight.item.size = new Vector3(_size.y, _size.y, 0f);
		m_buttonLeft.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_buttonRight.item.transform.localPosition = new Vector3(_size.x - _size.y, 0f, m_zHeight);
		// The label gets the whole bar as its container, so it is laid out over the full width,
		// buttons included.
		m_text.containerSize = _size;
		m_text.Update();
		m_item.mesh.Update();
	}

	private syvelinIGui3dButtonProController create_button(string name)
	{
		syvelinIGui3dButtonProController _button = syvelin.Unity.Gui.System.CreateButton();
		_button.item.name = name;
		// The empty label leaves the button face without text.
		_button.label = string.Empty;
		// Parenting the button to the bar makes it move with the bar, and makes the local
		// positions set in Update relative to the bar.
		_button.item.transform.parent = m_item.transform;
		_button.item.layer = m_item.layer;
		return _button;
	}
}
