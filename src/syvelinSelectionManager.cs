/*
 * Update does nothing until a camera is set, and then only in frames where the left mouse button
 * is pressed, held or released. It raycasts up to the camera's far clip plane through layerMask.
 * The object hit on press keeps getting Move and Up even after the pointer leaves it, and gets
 * Clicked only if the release lands on it again. A press elsewhere first sends LostFocus to the
 * previous focus. Objects without a syvelinSelectable component get nothing.
 */
using UnityEngine;

/// <summary>
/// Casts a ray from the camera through the pointer each frame
///   and sends the selection to the syvelinSelectable that was hit
/// </summary>
public class syvelinSelectionManager : MonoBehaviour
{
	public enum EState
	{
		Down,
		Move,
		Up,
		Clicked,
		LostFocus
	}

	public class SelectionData
	{
		public EState					eState;
		public syvelinSelectionManager	selectionManager;
		public Camera					camera;
		public GameObject				gameObject;
		public Vector3					position;
	}

	private Camera			m_camera;
	/// <summary>
	/// -1 has every bit set, so all layers can be hit.
	/// </summary>
	private int				m_layerMask = -1;
	private RaycastHit		m_hitInfo;
	private GameObject		m_down;
	private GameObject		m_focus;

	public Camera syvelinCamera { get { return m_camera; } set { m_camera = value; } }

	public int layerMask { get { return m_layerMask; } set { m_layerMask = value; } }

	public RaycastHit syvelinHitInfo { get { return m_hitInfo; } }

	void Update()
	{
		if (m_camera == null)
		{
			return;
		}

		bool _down = Input.GetMouseButtonDown(0);
		bool _up = Input.GetMouseButtonUp(0);
		if (!_down && !_up && !Input.GetMouseButton(0))
		{
			return;
		}

		RaycastHit _hit;
		GameObject _hitObject = null;
		if (Physics.Raycast(m_camera.ScreenPointToRay(Input.mousePosition), out _hit, m_camera.farClipPlane, m_layerMask))
		{
			// A miss leaves the hit info of the last successful raycast in place.
			m_hitInfo = _hit;
			_hitObject = _hit.collider.gameObject;
		}

		if (_down)
		{
			// A press on empty space also sends LostFocus and leaves no focus, since _hitObject is
			// null.
			if (m_focus != null && m_focus != _hitObject)
			{
				send(m_focus, EState.LostFocus);
			}
			m_down = _hitObject;
			m_focus = _hitObject;
			send(m_down, EState.Down);
		}
		else if (_up)
		{
			GameObject _downObject = m_down;
			m_down = null;
			send(_downObject, EState.Up);
			if (_downObject != null && _downObject == _hitObject)
			{
				send(_downObject, EState.Clicked);
			}
		}
		else
		{
			send(m_down, EState.Move);
		}
	}

	private void send(GameObject oObj, EState eState)
	{
		if (oObj == null)
		{
			return;
		}
		syvelinSelectable _selectable = oObj.GetComponent<syvelinSelectable>();
		if (_selectable == null)
		{
			return;
		}
		SelectionData _data = new SelectionData();
		_data.eState = eState;
		_data.selectionManager = this;
		_data.camera = m_camera;
		_data.gameObject = oObj;
		_data.position = Input.mousePosition;
		_selectable.syvelinOnSelctionManager(_data);
	}
}
