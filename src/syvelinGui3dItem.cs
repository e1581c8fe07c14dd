/*
 * Turns a game object into a widget: Init reuses or adds its BoxCollider, syvelinSelectable and
 * syvelinAnimator, builds the mesh on the same object, moves it to the main GUI layer and
 * subscribes to screen changes, which Term removes. Setters for size, layer and transparency
 * update the collider, mesh or object, then raise their callback only when the value changed.
 * Selection events from the selectable pass through on_selection, which drops them while not
 * interactive, drags the item if allowed and hands them to selectionCallbacks. Show and
 * RotateInTime run coroutines on the GUI system's behaviour; TranslateInTime uses the animator.
 * Init must come before any other member.
 */
using System.Collections;
using UnityEngine;

//
//  Base of every 3d widget: its game object, collider, mesh, selection and the item callbacks
//
public class syvelinGui3dItem : syvelinIGui3dItem, syvelinIDraggableCallbacksInfo
{
	private GameObject							m_gameObject;
	private BoxCollider							m_collider;
	private syvelinGui3dMesh					m_mesh;
	private syvelinIGui3dBaseController			m_controller;
	private syvelinSelectable					m_selectable;
	private syvelinSelectionCallbacks			m_selectionCallbacks = new syvelinSelectionCallbacks();
	private syvelinAnimator						m_animator;
	private bool								m_readOnly;
	private bool								m_isInteractive = true;
	private bool								m_isDraggable;
	private bool								m_isGesturable;
	/// <summary>
	/// Last transparency set; co_show starts its fade from it.
	/// </summary>
	private float								m_transparency = 1f;
	private Vector3								m_size = Vector3.one;
	/// <summary>
	/// 1 lets that axis follow the pointer while dragging, 0 locks it; all three are free by
	/// default.
	/// </summary>
	private Vector3								m_dragAxes = Vector3.one;
	/// <summary>
	/// Drag state: set on pointer Down, then moved on each Move.
	/// </summary>
	private Vector3								m_dragOrigin;
	private Vector3								m_prevPosition;
	private Vector3								m_position;
	private Vector3								m_offset;

	private syvelinOnLayerChangedCallback		m_onLayerChangedCallback;
	private syvelinOnSizeChangedCallback		m_onSizeChangedCallback;
	private syvelinOnObjectCallback				m_onWillbeDeactivatedCallback;
	private syvelinOnObjectCallback				m_onActiveCallback;
	private syvelinOnScreenChangedCallback		m_onScreenChangedCallback;
	private syvelinOnGestureCallback			m_onGestureCallback;
	private syvelinOnTransparencyCallback		m_onTransparencyCallback;
	private syvelinOnShowCallback				m_onShowStartCallback;
	private syvelinOnShowCallback				m_onShowEndCallback;
	private syvelinOnInteractiveCallback		m_onInteractiveCallback;

	public GameObject gameObject { get { return m_gameObject; } }
	public string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
	public Transform transform { get { return m_gameObject.transform; } }
	public syvelinIGui3dMesh mesh { get { return m_mesh; } }
	public syvelinIGui3dBaseController controller { get { return m_controller; } }
	public syvelinSelectable selectable { get { return m_selectable; } }
	public syvelinSelectionCallbacks selectionCallbacks { get { return m_selectionCallbacks; } }
	public syvelinAnimator animator { get { return m_animator; } }
	public bool readOnly { get { return m_readOnly; } set { m_readOnly = value; } }
	public bool isDraggable { get { return m_isDraggable; } set { m_isDraggable = value; } }
	public syvelinIDraggableCallbacksInfo dragInfo { get { return this; } }
	public bool isGesturable { get { return m_isGesturable; } set { m_isGesturable = value; } }
	public bool isActiveInHierarchy { get { return m_gameObject.activeInHierarchy; } }
	public float zHeight { get { return 0f; } }
	public Bounds bounds { get { return m_collider.bounds; } }

	public Vector3 prevPosition { get { return m_prevPosition; } }
	public Vector3 position { get { return m_position; } }
	public Vector3 offset { get { return m_offset; } }
	/// <summary>
	/// Total movement since the drag began, while GetDeltaPosition gives only the last step.
	/// </summary>
	public Vector3 deltaFromOrigin { get { return m_position - m_dragOrigin; } }

	public syvelinOnLayerChangedCallback onLayerChangedCallback { get { return m_onLayerChangedCallback; } set { m_onLayerChangedCallback = value; } }
	public syvelinOnSizeChangedCallback onSizeChangedCallback { get { return m_onSizeChangedCallback; } set { m_onSizeChangedCallback = value; } }
	public syvelinOnObjectCallback onWillbeDeactivatedCallback { get { return m_onWillbeDeactivatedCallback; } set { m_onWillbeDeactivatedCallback = value; } }
	public syvelinOnObjectCallback onActiveCallback { get { return m_onActiveCallback; } set { m_onActiveCallback = value; } }
	public syvelinOnScreenChangedCallback onScreenChangedCallback { get { return m_onScreenChangedCallback; } set { m_onScreenChangedCallback = value; } }
	public syvelinOnGestureCallback onGestureCallback { get { return m_onGestureCallback; } set { m_onGestureCallback = value; } }
	public syvelinOnTransparencyCallback onTransparencyCallback { get { return m_onTransparencyCallback; } set { m_onTransparencyCallback = value; } }
	public syvelinOnShowCallback onShowStartCallback { get { return m_onShowStartCallback; } set { m_onShowStartCallback = value; } }
	public syvelinOnShowCallback onShowEndCallback { get { return m_onShowEndCallback; } set { m_onShowEndCallback = value; } }
	public syvelinOnInteractiveCallback onInteractiveCallback { get { return m_onInteractiveCallback; } set { m_onInteractiveCallback = value; } }

	public void Init(GameObject oObj, BoxCollider oCollider, syvelinIGui3dBaseController oController)
	{
		m_gameObject = oObj;
		m_controller = oController;
		// Uses the collider handed in when there is one, so an existing collider is not doubled.
		m_collider = oCollider != null ? oCollider : oObj.AddComponent<BoxCollider>();
		m_selectable = oObj.GetComponent<syvelinSelectable>();
		if (m_selectable == null)
		{
			m_selectable = oObj.AddComponent<syvelinSelectable>();
		}
		m_selectable.onSelectionCallBack += on_selection;
		m_animator = oObj.GetComponent<syvelinAnimator>();
		if (m_animator == null)
		{
			m_animator = oObj.AddComponent<syvelinAnimator>();
		}
		// TranslateInTime moves this transform through the animator.
		m_animator.syvelinIAnimatorPosition.transform = oObj.transform;
		m_mesh = new syvelinGui3dMesh();
		m_mesh.Init(oObj);
		// Set directly, so no layer callback is raised here.
		oObj.layer = syvelin.Unity.Gui.System.mainLayerID;
		syvelin.Unity.syvelinSystem.onScreenChangedCallback += on_screen_changed;
		// Passing the default through the setter sizes collider and mesh; no size callback fires
		// because the value is unchanged.
		size = m_size;
	}

	public void Term()
	{
		syvelin.Unity.syvelinSystem.onScreenChangedCallback -= on_screen_changed;
	}

	public bool isInteractive
	{
		get { return m_isInteractive; }
		set
		{
			m_isInteractive = value;
			// The collider is enabled only while interactive; on_selection also checks the flag.
			m_collider.enabled = value;
			if (m_onInteractiveCallback != null) m_onInteractiveCallback(this, value);
		}
	}

	public bool isActive
	{
		get { return m_gameObject.activeSelf; }
		set
		{
			// Setting the current state does nothing and raises no callback.
			if (value == m_gameObject.activeSelf)
			{
				return;
			}
			// The deactivation callback runs while the object is still active, the activation
			// callback after it is active.
			if (!value && m_onWillbeDeactivatedCallback != null) m_onWillbeDeactivatedCallback(this);
			m_gameObject.SetActive(value);
			if (value && m_onActiveCallback != null) m_onActiveCallback(this);
		}
	}

	public int layer
	{
		get { return m_gameObject.layer; }
		set
		{
			int _previous = m_gameObject.layer;
			m_gameObject.layer = value;
			if (m_onLayerChangedCallback != null && value != _previous) m_onLayerChangedCallback(m_gameObject, _previous);
		}
	}

	public float transparency
	{
		get { return m_transparency; }
		set
		{
			float _previous = m_transparency;
			m_transparency = value;
			m_mesh.transparency = value;
			// The mesh always gets the value; the callback only on a change.
			if (m_onTransparencyCallback != null && value != _previous) m_onTransparencyCallback(value);
		}
	}

	public Vector3 size
	{
		get { return m_size; }
		set
		{
			Vector3 _previous = m_size;
			m_size = value;
			// A flat item with z 0 still gets a collider 0.001 deep.
			m_collider.size = new Vector3(value.x, value.y, Mathf.Max(value.z, 0.001f));
			// Puts the item's origin at its top left corner: size (2, 1) gives centre (1, -0.5,
			// 0), so the box spans x 0 to 2 and y 0 to -1.
			m_collider.center = new Vector3(value.x * 0.5f, -value.y * 0.5f, 0f);
			m_mesh.size = value;
			m_mesh.Update();
			if (m_onSizeChangedCallback != null && value != _previous) m_onSizeChangedCallback(this, value, _previous);
		}
	}

	// local position of a child of the given size whose centre is at oCentre from the centre of its parent
	public static Vector3 FromCentre(Vector3 oCentre, Vector3 oParentSize, Vector3 oSize)
	{
		// With parent (4, 2), child (2, 1) and oCentre zero this gives (1, -0.5, 0), placing the
		// child's top left corner so the child is centred.
		return oCentre + new Vector3((oParentSize.x - oSize.x) * 0.5f, (oSize.y - oParentSize.y) * 0.5f, 0f);
	}

	public void SetDragAxes(bool x, bool y, bool z)
	{
		m_dragAxes = new Vector3(x ? 1f : 0f, y ? 1f : 0f, z ? 1f : 0f);
	}

	public void InvalidateGesture()
	{
	}

	public Vector3 GetDeltaPosition()
	{
		return m_position - m_prevPosition;
	}

	public void AlignToScreen(syvelinAlignUtility.EMode eMode)
	{
		transform.position = syvelinAlignUtility.ObjectBoundsToScreen(eMode, syvelin.Unity.Gui.System.mainCamera, transform.position, bounds);
	}

	public void MoveInsideScreen()
	{
		syvelinGui3dOrthogonalCamera _camera = syvelin.Unity.Gui.System.mainCamera;
		Vector3 _min = _camera.worldViewMin, _max = _camera.worldViewMax;
		Bounds _bounds = bounds;
		Vector3 _move = Vector3.zero;
		// If the bounds are wider than the view, the left edge wins and the right side stays
		// outside.
		if (_bounds.min.x < _min.x) _move.x = _min.x - _bounds.min.x;
		else if (_bounds.max.x > _max.x) _move.x = _max.x - _bounds.max.x;
		if (_bounds.min.y < _min.y) _move.y = _min.y - _bounds.min.y;
		else if (_bounds.max.y > _max.y) _move.y = _max.y - _bounds.max.y;
		transform.position += _move;
	}

	public void TranslateInTime(Vector3 position, float seconds = 1f)
	{
		syvelinIAnimatorPosition _animator = m_animator.syvelinIAnimatorPosition;
		_animator.start = transform.position;
		_animator.end = position;
		_animator.duration = seconds;
		// Eases with OutExpo from where the item is now, over the given seconds.
		_animator.easeType = syvelinAnimatorEase.EType.OutExpo;
		_animator.Start();
	}

	public void RotateInTime(Quaternion rotation, float seconds = 1f)
	{
		syvelin.Unity.Gui.System.behaviour.StartCoroutine(co_rotate(rotation, seconds));
	}

	public void Show(bool bShow = true, bool bAnimated = true, float delay = 0.0f, bool bDisableOnEnd = true)
	{
		// Showing activates first so the fade in is visible; hiding leaves the object active until
		// show_end.
		if (bShow)
		{
			isActive = true;
		}
		// Without animation or delay, the same start callback, transparency and end steps run at
		// once.
		if (!bAnimated && delay <= 0f)
		{
			if (m_onShowStartCallback != null) m_onShowStartCallback(this, bShow);
			transparency = bShow ? 1f : 0f;
			show_end(bShow, bDisableOnEnd);
			return;
		}
		// When not animated but delayed, duration 0 makes co_show wait and then set the final
		// transparency at once.
		syvelin.Unity.Gui.System.behaviour.StartCoroutine(co_show(bShow, bAnimated ? syvelin.Unity.Gui.System.skin.showFadeTime : 0f, delay, bDisableOnEnd));
	}

	private void show_end(bool bShow, bool bDisableOnEnd)
	{
		// Only a hide with bDisableOnEnd deactivates, through isActive so the deactivation
		// callback is raised.
		if (!bShow && bDisableOnEnd)
		{
			isActive = false;
		}
		if (m_onShowEndCallback != null) m_onShowEndCallback(this, bShow);
	}

	private IEnumerator co_show(bool bShow, float duration, float delay, bool bDisableOnEnd)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		if (m_onShowStartCallback != null) m_onShowStartCallback(this, bShow);
		// Starting from the current transparency lets a fade begun part way, say at 0.4, go on
		// from there.
		float _start = m_transparency, _end = bShow ? 1f : 0f, _delta = 0f;
		// A duration of 0 skips the loop and sets the end value straight away.
		while (_delta < 1f && duration > 0f)
		{
			_delta += Time.deltaTime / duration;
			transparency = Mathf.Lerp(_start, _end, _delta);
			yield return null;
		}
		// _delta can pass 1 in the last frame, so the exact end value is set here.
		transparency = _end;
		show_end(bShow, bDisableOnEnd);
	}

	private IEnumerator co_rotate(Quaternion rotation, float seconds)
	{
		Quaternion _start = transform.rotation;
		float _delta = 0f;
		while (_delta < 1f)
		{
			_delta += Time.deltaTime / seconds;
			transform.rotation = Quaternion.Slerp(_start, rotation, syvelinAnimatorEase.OutExpo(0f, 1f, _delta));
			yield return null;
		}
	}

	private void on_screen_changed()
	{
		if (m_onScreenChangedCallback != null) m_onScreenChangedCallback(syvelin.Unity.syvelinSystem.width, syvelin.Unity.syvelinSystem.height);
	}

	private void on_selection(syvelinSelectionManager.SelectionData oData)
	{
		if (!m_isInteractive)
		{
			return;
		}
		// Dragging runs before the selection callbacks, so they see the new position and deltas.
		if (m_isDraggable)
		{
			drag(oData);
		}
		m_selectionCallbacks.Parse(oData, m_gameObject);
	}

	// moves the item with the pointer along the allowed axes
	private void drag(syvelinSelectionManager.SelectionData oData)
	{
		// The depth passed is the z distance from camera to item, mapping the pointer onto the
		// item's plane.
		Vector3 _world = oData.camera.ScreenToWorldPoint(new Vector3(oData.position.x, oData.position.y, transform.position.z - oData.camera.transform.position.z));
		switch (oData.eState)
		{
			case syvelinSelectionManager.EState.Down:
				// For an item at (1, 1) grabbed at (1.2, 0.8) the offset is (-0.2, 0.2), so the
				// item does not jump to the pointer.
				m_dragOrigin = m_prevPosition = m_position = transform.position;
				m_offset = transform.position - _world;
				break;
			case syvelinSelectionManager.EState.Move:
				m_prevPosition = m_position;
				Vector3 _target = _world + m_offset;
				// A locked axis keeps the coordinate it had at Down; states other than Down and
				// Move are ignored.
				m_position = new Vector3(m_dragAxes.x != 0f ? _target.x : m_position.x, m_dragAxes.y != 0f ? _target.y : m_position.y, m_dragAxes.z != 0f ? _target.z : m_position.z);
				transform.position = m_position;
				break;
		}
	}
}
