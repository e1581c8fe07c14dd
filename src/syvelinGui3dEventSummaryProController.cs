/*
 * Builds a row widget on its own game object: a syvelinGui3dItem for the background and three
 * buttons made through syvelin.Unity.Gui.System. onAwake must run before disable is set, since its
 * setter reaches the state button. Setting hours, minutes or maskDays only stores the value; the
 * label is rebuilt in Update, which the item's size callback also calls. Each button click is
 * passed to its callback with this controller as sender, and the state button flips disable first.
 */
using UnityEngine;

//
//  Row of an event of a timer: a state button (on while the event is not disabled), a button with
//  the time and the days of the event, and a toggle button for the value of the event
//
public class syvelinGui3dEventSummaryProController : syvelinIGui3dEventSummaryProController
{
	private syvelinGui3dItem							m_item;
	private float										m_zHeight = -0.001f;
	/// <summary>
	/// Bit i set adds syvelinGui3dDaysProController.names[i] to the label, bit 0 first.
	/// </summary>
	private int											m_maskDays;
	private byte										m_hours;
	private byte										m_minutes;
	private bool										m_disable;
	private syvelinIGui3dButtonProController			m_state;
	private syvelinIGui3dButtonProController			m_time;
	private syvelinIGui3dButtonProController			m_value;
	private syvelinGui3dEventSummaryProControllerEvent	m_onEditTimeCallback;
	private syvelinGui3dEventSummaryProControllerEvent	m_onEditValueCallback;
	private syvelinGui3dEventSummaryProControllerEvent	m_onStateCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_time.text; } }
	public float zHeight { get { return m_zHeight; } }

	public syvelinIGui3dButtonProController valueController { get { return m_value; } }
	/// <summary>
	/// None of these three setters refresh the label; call Update afterwards.
	/// </summary>
	public int maskDays { get { return m_maskDays; } set { m_maskDays = value; } }
	public byte hours { get { return m_hours; } set { m_hours = value; } }
	public byte minutes { get { return m_minutes; } set { m_minutes = value; } }
	/// <summary>
	/// Keeps the state button selected exactly while the event is not disabled.
	/// </summary>
	public bool disable { get { return m_disable; } set { m_disable = value; m_state.selected = !value; } }

	public syvelinGui3dEventSummaryProControllerEvent onEditTimeCallback { get { return m_onEditTimeCallback; } set { m_onEditTimeCallback = value; } }
	public syvelinGui3dEventSummaryProControllerEvent onEditValueCallback { get { return m_onEditValueCallback; } set { m_onEditValueCallback = value; } }
	public syvelinGui3dEventSummaryProControllerEvent onStateCallback { get { return m_onStateCallback; } set { m_onStateCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.itemBackgroundColor;
		// The buttons follow the row's layer and transparency so the row changes and fades as one.
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { m_state.item.layer = m_time.item.layer = m_value.item.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { m_state.item.transparency = m_time.item.transparency = m_value.item.transparency = transparency; };

		m_state = syvelin.Unity.Gui.System.CreateButton(m_item, string.Empty, m_zHeight);
		// Starts selected to match m_disable being false.
		m_state.selected = true;
		m_state.onClickedCallback += (sender) =>
		{
			// Going through the property keeps the button's selection in step, and the callback
			// then sees the new disable value.
			disable = !m_disable;
			if (m_onStateCallback != null) m_onStateCallback(this);
		};
		m_time = syvelin.Unity.Gui.System.CreateButton(m_item, string.Empty, m_zHeight);
		m_time.onClickedCallback += (sender) => { if (m_onEditTimeCallback != null) m_onEditTimeCallback(this); };
		m_value = syvelin.Unity.Gui.System.CreateButton(m_item, string.Empty, m_zHeight);
		// The value button keeps its own toggled state; the controller only forwards the click.
		m_value.toggle = true;
		m_value.onClickedCallback += (sender) => { if (m_onEditValueCallback != null) m_onEditValueCallback(this); };
	}

	public void onDestroy()
	{
		m_item.Term();
	}

	public void Update()
	{
		// For example hours 7, minutes 5 and bits 0 and 2 give "07:05 " followed by names[0] and
		// names[2], each after a space.
		string _label = m_hours.ToString("D2") + ":" + m_minutes.ToString("D2");
		for (int i = 0; i < syvelinGui3dDaysProController.names.Length; i++)
		{
			if ((m_maskDays & (1 << i)) != 0)
			{
				_label += " " + syvelinGui3dDaysProController.names[i];
			}
		}
		m_time.label = _label;

		// square state and value buttons at the ends, the time between them
		Vector3 _size = m_item.size;
		m_state.item.size = m_value.item.size = new Vector3(_size.y, _size.y, 0f);
		// For a size of (5, 1): the state button sits at x 0, the time button at x 1 with width 3,
		// and the value button at x 4.
		m_time.item.size = new Vector3(_size.x - _size.y * 2f, _size.y, 0f);
		m_state.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_time.item.transform.localPosition = new Vector3(_size.y, 0f, m_zHeight);
		m_value.item.transform.localPosition = new Vector3(_size.x - _size.y, 0f, m_zHeight);
		m_state.Update();
		m_time.Update();
		m_value.Update();
		m_item.mesh.Update();
	}
}
