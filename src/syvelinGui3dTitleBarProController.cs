using UnityEngine;

//
//  Title bar: a label in the middle and a square button at each end
//
public class syvelinGui3dTitleBarProController : syvelinIGui3dTitleBarProController
{
	private syvelinGui3dItem					m_item;
	private syvelinGui3dMeshText				m_text;
	private float								m_zHeight = -0.001f;
	private syvelinIGui3dButtonProController	m_buttonLeft;
	private syvelinIGui3dButtonProController	m_buttonRight;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_text; } }
	public float zHeight { get { return m_zHeight; } }

	public string label { get { return m_text.text; } set { m_text.text = value; } }
	public syvelinIGui3dButtonProController buttonLeft { get { return m_buttonLeft; } }
	public syvelinIGui3dButtonProController buttonRight { get { return m_buttonRight; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { m_text.gameObject.layer = m_buttonLeft.item.layer = m_buttonRight.item.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { m_text.transparency = m_buttonLeft.item.transparency = m_buttonRight.item.transparency = transparency; };

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.transform.parent = _gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_text.gameObject.layer = _gameObject.layer;

		m_buttonLeft = syvelin.Unity.Gui.System.CreateButton(m_item, "<", m_zHeight);
		m_buttonRight = syvelin.Unity.Gui.System.CreateButton(m_item, ">", m_zHeight);
	}

	public void onDestroy()
	{
		m_text.Term();
		m_item.Term();
	}

	public void Update()
	{
		Vector3 _size = m_item.size;
		m_text.containerSize = _size;
		m_text.Update();
		m_buttonLeft.item.size = m_buttonRight.item.size = new Vector3(_size.y, _size.y, 0f);
		m_buttonLeft.item.transform.localPosition = new Vector3((_size.y - _size.x) * 0.5f, 0f, m_zHeight);
		m_buttonRight.item.transform.localPosition = new Vector3((_size.x - _size.y) * 0.5f, 0f, m_zHeight);
		m_buttonLeft.Update();
		m_buttonRight.Update();
		m_item.mesh.Update();
	}
}
