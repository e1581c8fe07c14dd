/*
 * Keeps a list of timer buttons and a map from date to timer index, and mirrors the days of the
 * chosen timer into the embedded year calendar's selection. A click on a calendar day arrives
 * through the calendar's onDaySelectedCallback, which updates m_timerDays; show_timer_days then
 * pushes the current timer's days back with SelectDays. Timer ids are positions in m_timers, fixed
 * when AddTimer runs, so the list and the map are cleared together in RemoveAllTimers. onAwake
 * must run before any other member, since it creates the title bar and calendar. Update lays
 * everything out from m_item.size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//
//  Calendar of the timers: a title bar (back on the left, options on the right), a row of the timers'
//  names and a calendar; each day has at most one timer, a click on a day gives it the current timer
//  or takes it off again, and the calendar shows the days of the current timer as selected
//
public class syvelinGui3dYearTimerCalendarProController : syvelinIGui3dYearTimerCalendarProController
{
	private syvelinGui3dItem								m_item;
	private float											m_zHeight = -0.001f;
	/// <summary>
	/// -1 means no timer is chosen, and a day click then adds no entry.
	/// </summary>
	private int												m_currentTimer = -1;
	private syvelinIGui3dTitleBarProController				m_titleBar;
	private syvelinIGui3dYearCalendarProController			m_calendar;
	private List<syvelinIGui3dButtonProController>			m_timers = new List<syvelinIGui3dButtonProController>();
	/// <summary>
	/// Maps a date to an index into m_timers; giving a date to another timer overwrites its entry.
	/// </summary>
	private Dictionary<DateTime, int>						m_timerDays = new Dictionary<DateTime, int>();

	private syvelinGui3dYearTimerCalendarProControllerEvent	m_onBackCallback;
	private syvelinGui3dYearTimerCalendarProControllerEvent	m_onOptionsCallback;
	private syvelinGui3dYearTimerCalendarProControllerEvent	m_onTimerCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_titleBar.text; } }
	public float zHeight { get { return m_zHeight; } }

	public syvelinIGui3dTitleBarProController titleBar { get { return m_titleBar; } }
	public syvelinIGui3dYearCalendarProController calendar { get { return m_calendar; } }
	public string label { get { return m_titleBar.label; } set { m_titleBar.label = value; } }
	public int timersCount { get { return m_timers.Count; } }

	public syvelinGui3dYearTimerCalendarProControllerEvent onBackCallback { get { return m_onBackCallback; } set { m_onBackCallback = value; } }
	public syvelinGui3dYearTimerCalendarProControllerEvent onOptionsCallback { get { return m_onOptionsCallback; } set { m_onOptionsCallback = value; } }
	public syvelinGui3dYearTimerCalendarProControllerEvent onTimerCallback { get { return m_onTimerCallback; } set { m_onTimerCallback = value; } }

	public int currentTimer
	{
		get { return m_currentTimer; }
		// There is no range check: a value past the list selects no button, and show_timer_days
		// shows whatever days are stored under that value.
		set
		{
			m_currentTimer = value;
			for (int i = 0; i < m_timers.Count; i++)
			{
				m_timers[i].selected = i == value;
			}
			show_timer_days();
		}
	}

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		// The handlers read m_titleBar and m_calendar only when they run, so they reach the
		// objects created further down.
		m_item.onLayerChangedCallback += (oObj, previousLayer) =>
		{
			m_titleBar.item.layer = m_calendar.item.layer = oObj.layer;
			foreach (syvelinIGui3dButtonProController _timer in m_timers) _timer.item.layer = oObj.layer;
		};
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) =>
		{
			m_titleBar.item.transparency = m_calendar.item.transparency = transparency;
			foreach (syvelinIGui3dButtonProController _timer in m_timers) _timer.item.transparency = transparency;
		};

		m_titleBar = syvelin.Unity.Gui.System.CreateTitleBar();
		m_titleBar.buttonRight.label = "...";
		m_titleBar.buttonLeft.onClickedCallback += (sender) => { if (m_onBackCallback != null) m_onBackCallback(this); };
		m_titleBar.buttonRight.onClickedCallback += (sender) => { if (m_onOptionsCallback != null) m_onOptionsCallback(this); };
		m_calendar = syvelin.Unity.Gui.System.CreateYearCalendar();
		// The calendar has already toggled its own selection, and show_timer_days replaces that
		// selection. Example: if 3 March belongs to timer 1 and the current timer is 1, the entry
		// is removed; if the current timer is 2, the day moves to timer 2.
		m_calendar.onDaySelectedCallback += (sender, button) =>
		{
			int _timer;
			if (m_timerDays.TryGetValue(sender.selectedDate, out _timer) && _timer == m_currentTimer)
			{
				m_timerDays.Remove(sender.selectedDate);
			}
			else if (m_currentTimer >= 0)
			{
				m_timerDays[sender.selectedDate] = m_currentTimer;
			}
			show_timer_days();
		};
		// The title bar and calendar become children of this object only after both exist.
		m_titleBar.item.transform.parent = m_calendar.item.transform.parent = _gameObject.transform;
	}

	public void onDestroy()
	{
		m_item.Term();
	}

	/// <summary>
	/// Unity's Destroy removes the button objects at the end of the frame. m_currentTimer is set
	/// directly, so no button is touched after the list is emptied.
	/// </summary>
	public void RemoveAllTimers()
	{
		foreach (syvelinIGui3dButtonProController _timer in m_timers)
		{
			GameObject.Destroy(_timer.item.gameObject);
		}
		m_timers.Clear();
		m_timerDays.Clear();
		m_currentTimer = -1;
		show_timer_days();
	}

	public void AddTimer(string name)
	{
		// _id is the index the new button will have, and the click handler keeps it, so a click
		// makes this position the current timer.
		int _id = m_timers.Count;
		syvelinIGui3dButtonProController _timer = syvelin.Unity.Gui.System.CreateButton(m_item, name, m_zHeight);
		// The layer handler only reaches buttons already in the list when the layer changes, so a
		// new button copies the current layer here.
		_timer.item.layer = m_item.layer;
		_timer.onClickedCallback += (sender) =>
		{
			currentTimer = _id;
			if (m_onTimerCallback != null) m_onTimerCallback(this);
		};
		m_timers.Add(_timer);
		// Button widths depend on the timer count, so every button is laid out again.
		Update();
	}

	public string GetTimerName(int id)
	{
		// An id out of range throws from the List indexer.
		return m_timers[id].label;
	}

	/// <summary>
	/// Days of the timer id as yyyyMMdd, in order
	/// </summary>
	public List<string> GetTimerDays(int id)
	{
		List<string> _days = new List<string>();
		foreach (KeyValuePair<DateTime, int> _day in m_timerDays)
		{
			if (_day.Value == id)
			{
				_days.Add(_day.Key.ToString("yyyyMMdd"));
			}
		}
		// yyyyMMdd strings with four-digit years sort in date order, for example "20240105" before
		// "20241231".
		_days.Sort();
		return _days;
	}

	/// <summary>
	/// Gives a day to the timer id
	/// </summary>
	public void SetTimerDay(int id, UInt16 year, byte month, byte day)
	{
		// new DateTime throws ArgumentOutOfRangeException for a date that does not exist, such as
		// month 13. The id is not checked against timersCount.
		m_timerDays[new DateTime(year, month, day)] = id;
		show_timer_days();
	}

	public void SelectMonthYear(DateTime date)
	{
		m_calendar.SelectMonthYear(date);
	}

	// from the top: title bar and timers an eighth of the height each, the calendar the rest
	public void Update()
	{
		Vector3 _size = m_item.size;
		// Example: with size 7 by 8, each row is 1 high; the title bar sits at y 0 and the timers
		// at y -1. The calendar is 6 high from y -2, and two timers are 3.5 wide at x 0 and 3.5.
		// Mathf.Max keeps the division valid when there are no timers.
		float _row = _size.y / 8f;
		m_titleBar.item.size = new Vector3(_size.x, _row, 0f);
		m_titleBar.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		float _width = _size.x / Mathf.Max(1, m_timers.Count);
		for (int i = 0; i < m_timers.Count; i++)
		{
			m_timers[i].item.size = new Vector3(_width, _row, 0f);
			m_timers[i].item.transform.localPosition = new Vector3(_width * i, -_row, m_zHeight);
			m_timers[i].Update();
		}
		m_calendar.item.size = new Vector3(_size.x, _size.y - _row * 2f, 0f);
		m_calendar.item.transform.localPosition = new Vector3(0f, -_row * 2f, m_zHeight);
		m_titleBar.Update();
		m_calendar.Update();
		m_item.mesh.Update();
	}

	/// <summary>
	/// SelectDays replaces the calendar's whole selection and redraws, so days of other timers are
	/// shown unselected.
	/// </summary>
	private void show_timer_days()
	{
		List<DateTime> _days = new List<DateTime>();
		foreach (KeyValuePair<DateTime, int> _day in m_timerDays)
		{
			if (_day.Value == m_currentTimer)
			{
				_days.Add(_day.Key);
			}
		}
		m_calendar.SelectDays(_days.ToArray());
	}
}
