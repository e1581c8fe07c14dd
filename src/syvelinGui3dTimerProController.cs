/*
 * Builds a weekly timer screen from a title bar, a row of timer buttons, a single-selection days
 * control and a list of event summaries, all laid out in eighths of the item's height.
 * DispatchEvents is where events are sorted, filtered to the current day and placed. It runs after
 * each add, removal, day change, edit and layout. Editing a summary's time goes through the event
 * controller given to SetEventController: m_editing remembers which summary is open until that
 * controller's back or delete callback ends the edit. Layer and transparency changes on the item
 * reach every child through children().
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//
//  Week timer: a title bar (back on the left, add on the right), a row of the timers' names, the days
//  of the week (one at a time) and the events of the current day as event summaries sorted by time;
//  a summary's time is edited in the event controller set by SetEventController
//
public class syvelinGui3dTimerProController : syvelinIGui3dTimerProController
{
	private syvelinGui3dItem										m_item;
	private float													m_zHeight = -0.001f;
	/// <summary>
	/// Index of the selected timer button, -1 when none; set by the button clicks and reset by
	/// RemoveAllTimers.
	/// </summary>
	private int														m_currentTimer = -1;
	private syvelinIGui3dTitleBarProController						m_titleBar;
	private syvelinIGui3dDaysProController							m_days;
	private List<syvelinIGui3dButtonProController>					m_timers = new List<syvelinIGui3dButtonProController>();
	private List<syvelinIGui3dEventSummaryProController>			m_events = new List<syvelinIGui3dEventSummaryProController>();
	/// <summary>
	/// Extra data per summary, dropped when the summary is removed through RemoveEvent.
	/// </summary>
	private Dictionary<syvelinIGui3dBaseController, object>			m_userData = new Dictionary<syvelinIGui3dBaseController, object>();
	private syvelinIGui3dEventProController							m_eventController;
	/// <summary>
	/// Summary whose time is open in the event controller, null otherwise.
	/// </summary>
	private syvelinIGui3dEventSummaryProController					m_editing;

	private syvelinGui3dTimerProControllerEvent						m_onBackCallback;
	private syvelinGui3dTimerProControllerEvent						m_onAddCallback;
	private syvelinGui3dTimerProControllerEvent						m_onDayCallback;
	private syvelinGui3dTimerProControllerEvent						m_onTimerCallback;
	private syvelinGui3dTimerProControllerEventChange				m_onEventAddCallback;
	private syvelinGui3dTimerProControllerEventChange				m_onEventRemoveCallback;
	private syvelinGui3dTimerProControllerEventEdit					m_onEventEditCallback;
	private syvelinGui3dTimerProControllerEventChange				m_onEventEditValueCallback;
	private syvelinGui3dTimerProControllerEventChange				m_onEventStateCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_titleBar.text; } }
	public float zHeight { get { return m_zHeight; } }

	public string label { get { return m_titleBar.label; } set { m_titleBar.label = value; } }
	public int currentDayMask { get { return m_days.maskDays; } }

	public syvelinGui3dTimerProControllerEvent onBackCallback { get { return m_onBackCallback; } set { m_onBackCallback = value; } }
	public syvelinGui3dTimerProControllerEvent onAddCallback { get { return m_onAddCallback; } set { m_onAddCallback = value; } }
	public syvelinGui3dTimerProControllerEvent onDayCallback { get { return m_onDayCallback; } set { m_onDayCallback = value; } }
	public syvelinGui3dTimerProControllerEvent onTimerCallback { get { return m_onTimerCallback; } set { m_onTimerCallback = value; } }
	public syvelinGui3dTimerProControllerEventChange onEventAddCallback { get { return m_onEventAddCallback; } set { m_onEventAddCallback = value; } }
	public syvelinGui3dTimerProControllerEventChange onEventRemoveCallback { get { return m_onEventRemoveCallback; } set { m_onEventRemoveCallback = value; } }
	public syvelinGui3dTimerProControllerEventEdit onEventEditCallback { get { return m_onEventEditCallback; } set { m_onEventEditCallback = value; } }
	public syvelinGui3dTimerProControllerEventChange onEventEditValueCallback { get { return m_onEventEditValueCallback; } set { m_onEventEditValueCallback = value; } }
	public syvelinGui3dTimerProControllerEventChange onEventStateCallback { get { return m_onEventStateCallback; } set { m_onEventStateCallback = value; } }

	public int currentTimer
	{
		get { return m_currentTimer; }
		set
		{
			// There is no range check: a value outside the list, such as -1, leaves every timer
			// unselected.
			m_currentTimer = value;
			for (int i = 0; i < m_timers.Count; i++)
			{
				m_timers[i].selected = i == value;
			}
		}
	}

	// monday is 0
	public int currentDay
	{
		get
		{
			// Returns the lowest day bit set among bits 0 to 5, else 6. Mask 4 (bit 2) gives 2,
			// and a mask with only bit 6 or no bit at all gives 6.
			int _day = 0;
			while (_day < 6 && (m_days.maskDays & (1 << _day)) == 0) _day++;
			return _day;
		}
		set
		{
			// Replaces the mask with a single day; for example, value 3 sets mask 8.
			m_days.maskDays = 1 << value;
			// The events are placed again for the new day.
			DispatchEvents();
		}
	}

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		// children() is walked at the time of the change, so timers and summaries added later also
		// follow.
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { foreach (syvelinIGui3dBaseController _child in children()) _child.item.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { foreach (syvelinIGui3dBaseController _child in children()) _child.item.transparency = transparency; };

		m_titleBar = syvelin.Unity.Gui.System.CreateTitleBar();
		m_titleBar.buttonRight.label = "+";
		m_titleBar.buttonLeft.onClickedCallback += (sender) => { if (m_onBackCallback != null) m_onBackCallback(this); };
		m_titleBar.buttonRight.onClickedCallback += (sender) =>
		{
			if (m_onAddCallback != null) m_onAddCallback(this);
			// Add creates an event at the present hour and minute for the current day, after
			// onAddCallback has run; AddEvent then fires onEventAddCallback for it.
			DateTime _now = DateTime.Now;
			AddEvent(currentDayMask, (byte)_now.Hour, (byte)_now.Minute, false);
		};
		m_days = syvelin.Unity.Gui.System.CreateDays();
		// Only one day is selected at a time, starting on Monday, so the lowest-bit search in
		// currentDay finds the one day shown.
		m_days.multiSelection = false;
		m_days.maskDays = syvelinGui3dDaysProController.MASK_MONDAYS;
		m_days.onChangeCallback += (sender) =>
		{
			// Events are laid out again before onDayCallback, so the callback sees the new day's
			// list.
			DispatchEvents();
			if (m_onDayCallback != null) m_onDayCallback(this);
		};
		// Both bars become children of this object; timers and summaries are parented when they
		// are created.
		m_titleBar.item.transform.parent = m_days.item.transform.parent = _gameObject.transform;
	}

	public void onDestroy()
	{
		m_item.Term();
	}

	/// <summary>
	/// The event editor that opens on a click on an event's time: back writes it to the event, delete removes the event
	/// </summary>
	public void SetEventController(syvelinIGui3dEventProController eventController)
	{
		m_eventController = eventController;
		// Each call adds these handlers to the given controller.
		eventController.onBackCallback += (sender) =>
		{
			if (m_editing == null)
			{
				return;
			}
			// The edit callback runs before the values are copied, so the summary still holds its
			// old days and time while the editor holds the new ones.
			if (m_onEventEditCallback != null) m_onEventEditCallback(this, sender, m_editing);
			m_editing.maskDays = sender.maskDays;
			m_editing.hours = sender.hours;
			m_editing.minutes = sender.minutes;
			m_editing.Update();
			m_editing = null;
			// The time may have changed, so the list is sorted and placed again.
			DispatchEvents();
		};
		eventController.onDeleteCallback += (sender) =>
		{
			if (m_editing != null)
			{
				// RemoveEvent fires onEventRemoveCallback and destroys the summary; m_editing is
				// cleared either way.
				RemoveEvent(m_editing);
			}
			m_editing = null;
		};
	}

	/// <summary>
	/// Selects the day of the week of today
	/// </summary>
	public void SelectToday()
	{
		// DayOfWeek counts from Sunday as 0; adding 6 mod 7 moves Sunday to 6 and Monday to 0.
		currentDay = ((int)DateTime.Now.DayOfWeek + 6) % 7;
	}

	/// <summary>
	/// Adds a summary of an event and hands it to onEventAddCallback
	/// </summary>
	public syvelinIGui3dEventSummaryProController AddEvent(int maskDays, byte hours, byte minutes, bool disable)
	{
		syvelinIGui3dEventSummaryProController _summary = syvelin.Unity.Gui.System.CreateEventSummary();
		_summary.item.transform.parent = m_item.transform;
		_summary.item.layer = m_item.layer;
		// Example: maskDays with bits 0 and 2 shows the event on Monday and Wednesday.
		_summary.maskDays = maskDays;
		_summary.hours = hours;
		_summary.minutes = minutes;
		_summary.disable = disable;
		_summary.onEditTimeCallback += (sender) =>
		{
			if (m_eventController == null)
			{
				return;
			}
			// Without an event controller, a click on the time does nothing. Otherwise the summary
			// is remembered, its days and time are loaded into the editor, and the editor is shown
			// animated.
			m_editing = sender;
			m_eventController.maskDays = sender.maskDays;
			m_eventController.hours = sender.hours;
			m_eventController.minutes = sender.minutes;
			m_eventController.Update();
			m_eventController.item.Show(true, true);
		};
		_summary.onEditValueCallback += (sender) => { if (m_onEventEditValueCallback != null) m_onEventEditValueCallback(this, sender); };
		_summary.onStateCallback += (sender) => { if (m_onEventStateCallback != null) m_onEventStateCallback(this, sender); };
		m_events.Add(_summary);
		// The summary is placed before onEventAddCallback, so the callback sees it in its row.
		DispatchEvents();
		if (m_onEventAddCallback != null) m_onEventAddCallback(this, _summary);
		return _summary;
	}

	/// <summary>
	/// Removes a summary of an event after handing it to onEventRemoveCallback
	/// </summary>
	public void RemoveEvent(syvelinIGui3dBaseController oItem)
	{
		syvelinIGui3dEventSummaryProController _summary = oItem as syvelinIGui3dEventSummaryProController;
		// Anything that is not a summary in this list is ignored, so removing the same summary a
		// second time does nothing.
		if (_summary == null || !m_events.Remove(_summary))
		{
			return;
		}
		// The callback runs before the object is destroyed, so it can still read the summary.
		if (m_onEventRemoveCallback != null) m_onEventRemoveCallback(this, _summary);
		m_userData.Remove(_summary);
		GameObject.Destroy(_summary.item.gameObject);
		DispatchEvents();
	}

	public void RemoveAllTimers()
	{
		foreach (syvelinIGui3dButtonProController _timer in m_timers)
		{
			GameObject.Destroy(_timer.item.gameObject);
		}
		m_timers.Clear();
		// Event summaries are kept; only the buttons are removed.
		m_currentTimer = -1;
	}

	public void AddTimer(string name)
	{
		// The index is captured at creation; after RemoveAllTimers, new timers start again from 0.
		int _id = m_timers.Count;
		syvelinIGui3dButtonProController _timer = syvelin.Unity.Gui.System.CreateButton(m_item, name, m_zHeight);
		_timer.item.layer = m_item.layer;
		_timer.onClickedCallback += (sender) =>
		{
			currentTimer = _id;
			if (m_onTimerCallback != null) m_onTimerCallback(this);
		};
		m_timers.Add(_timer);
		Update();
	}

	public string GetTimerName(int id)
	{
		return m_timers[id].label;
	}

	public void SetEventUserData(syvelinIGui3dBaseController oItem, object userData)
	{
		// Overwrites any earlier value for the same item.
		m_userData[oItem] = userData;
	}

	public object GetEventUserData(syvelinIGui3dBaseController oItem)
	{
		object _userData;
		// Gives null when nothing was set.
		m_userData.TryGetValue(oItem, out _userData);
		return _userData;
	}

	/// <summary>
	/// Shows the events of the current day one a row under the days, sorted by time, and hides the others
	/// </summary>
	public void DispatchEvents()
	{
		Vector3 _size = m_item.size;
		// Rows are an eighth of the height each; events start on the fourth row, under the title
		// bar, timers and days.
		float _row = _size.y / 8f;
		float _y = -_row * 3f;
		// Sorted by minutes since midnight: 7:30 is 450 and comes before 8:05 at 485.
		m_events.Sort((a, b) => (a.hours * 60 + a.minutes).CompareTo(b.hours * 60 + b.minutes));
		foreach (syvelinIGui3dEventSummaryProController _summary in m_events)
		{
			// Events on other days are hidden and take no row. Example with height 4: rows are
			// 0.5, the first shown event sits at y -1.5 and the next at -2.
			_summary.item.isActive = (_summary.maskDays & currentDayMask) != 0;
			if (!_summary.item.isActive)
			{
				continue;
			}
			_summary.item.size = new Vector3(_size.x, _row, 0f);
			_summary.item.transform.localPosition = new Vector3(0f, _y, m_zHeight);
			_summary.Update();
			_y -= _row;
		}
	}

	// from the top, an eighth of the height each: title bar, timers, days, then the events
	public void Update()
	{
		Vector3 _size = m_item.size;
		float _row = _size.y / 8f;
		// Title bar and days get the same full-width row size.
		m_titleBar.item.size = m_days.item.size = new Vector3(_size.x, _row, 0f);
		m_titleBar.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		// The days go on the third row, which leaves the second row for the timer buttons.
		m_days.item.transform.localPosition = new Vector3(0f, -_row * 2f, m_zHeight);
		// Max keeps the divisor at least 1 when there are no timers. Example: width 3 and three
		// timers give buttons of width 1 at x 0, 1 and 2 on the second row.
		float _width = _size.x / Mathf.Max(1, m_timers.Count);
		for (int i = 0; i < m_timers.Count; i++)
		{
			m_timers[i].item.size = new Vector3(_width, _row, 0f);
			m_timers[i].item.transform.localPosition = new Vector3(_width * i, -_row, m_zHeight);
			m_timers[i].Update();
		}
		m_titleBar.Update();
		m_days.Update();
		// Events are placed last, under the fixed rows, using the same row height.
		DispatchEvents();
		m_item.mesh.Update();
	}

	/// <summary>
	/// Lazy, so each walk sees the lists as they are at that moment, in this order: title bar,
	/// days, timers, summaries.
	/// </summary>
	private IEnumerable<syvelinIGui3dBaseController> children()
	{
		yield return m_titleBar;
		yield return m_days;
		foreach (syvelinIGui3dButtonProController _timer in m_timers) yield return _timer;
		foreach (syvelinIGui3dEventSummaryProController _summary in m_events) yield return _summary;
	}
}
