using UnityEngine;

//
//  Resize handle: a small draggable item on the bottom right corner of the widget it is attached to;
//  dragging it resizes the widget while the widget's top left corner stays
//
public class syvelinGui3dResizeProController : syvelinIGui3dResizeProController
{
	private syvelinGui3dItem				m_item;
	private syvelinGui3dMeshText			m_text;
	private float							m_zHeight = -0.1f;
	private syvelinIGui3dBaseController		m_attached;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_text; } }
	public float zHeight { get { return m_zHeight; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.selectionColor;
		m_item.isDraggable = true;
		m_item.SetDragAxes(true, true, false);
		m_item.selectionCallbacks.onMoveCallback += on_move;
		m_item.selectionCallbacks.onUpCallback += (oData) => { Update(); };

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.transform.parent = _gameObject.transform;
	}

	public void onDestroy()
	{
		m_text.Term();
		m_item.Term();
	}

	/// <summary>
	/// puts the handle on the widget's bottom right corner; the handle goes with the widget
	/// </summary>
	public void AttachTo(syvelinIGui3dBaseController oItem)
	{
		m_attached = oItem;
		m_item.transform.parent = oItem.item.transform;
	}

	public void Update()
	{
		m_item.mesh.Update();
		if (m_attached == null)
		{
			return;
		}
		Vector3 _size = m_attached.item.size;
		m_item.transform.localPosition = new Vector3(_size.x - m_item.size.x * 0.5f, m_item.size.y * 0.5f - _size.y, m_zHeight);
	}

	// the widget grows or shrinks to the dragged corner, never smaller than the handle
	private void on_move(syvelinSelectionManager.SelectionData oData)
	{
		if (m_attached == null)
		{
			return;
		}
		Transform _transform = m_attached.item.transform;
		Vector3 _size = m_attached.item.size;
		Vector3 _topLeft = _transform.position;
		Vector3 _corner = m_item.bounds.center;
		Vector3 _newSize = new Vector3(Mathf.Max(_corner.x - _topLeft.x, m_item.size.x), Mathf.Max(_topLeft.y - _corner.y, m_item.size.y), _size.z);
		m_attached.item.size = _newSize;
		m_attached.Update();
		Update();
	}
}
