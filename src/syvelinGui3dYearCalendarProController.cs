using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

//
//  Calendar of a month: a title bar with the month (previous on the left, next on the right, on top or
//  at the bottom) and the days in weeks from monday; a click on a day selects it or takes it off the
//  selection; days out of min..max are disabled and months out of them are not reached
//
public class syvelinGui3dYearCalendarProController : syvelinIGui3dYearCalendarProController
{
	private syvelinGui3dItem									m_item;
	private float												m_zHeight = -0.001f;
	private bool												m_bottomTitleBar;
	private DateTime											m_min = DateTime.MinValue;
	private DateTime											m_max = DateTime.MaxValue;
	private DateTime											m_currentMonthYear;
	private DateTime											m_selectedDate;
	private List<DateTime>										m_selectedDays = new List<DateTime>();
	private syvelinIGui3dTitleBarProController					m_titleBar;
	private syvelinIGui3dButtonProController[]					m_days = new syvelinIGui3dButtonProController[42];

	private syvelinGui3dYearCalendarProControllerEvent			m_onPreviousCallback;
	private syvelinGui3dYearCalendarProControllerEvent			m_onNextCallback;
	private syvelinGui3dYearCalendarProControllerEvent			m_onChangeMonthCallback;
	private syvelinGui3dYearCalendarProControllerDaySelectedEvent	m_onDaySelectedCallback;
	private syvelinGui3dYearCalendarProControllerGfxEvent		m_onGfxStateCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_titleBar.text; } }
	public float zHeight { get { return m_zHeight; } }

	public syvelinIGui3dTitleBarProController titleBar { get { return m_titleBar; } }
	public bool bottomTitleBar { get { return m_bottomTitleBar; } set { m_bottomTitleBar = value; } }
	public DateTime min { get { return m_min; } set { m_min = value.Date; Draw(); } }
	public DateTime max { get { return m_max; } set { m_max = value.Date; Draw(); } }
	public DateTime currentMonthYear { get { return m_currentMonthYear; } }
	public DateTime selectedDate { get { return m_selectedDate; } }

	public syvelinGui3dYearCalendarProControllerEvent onPreviousCallback { get { return m_onPreviousCallback; } set { m_onPreviousCallback = value; } }
	public syvelinGui3dYearCalendarProControllerEvent onNextCallback { get { return m_onNextCallback; } set { m_onNextCallback = value; } }
	public syvelinGui3dYearCalendarProControllerEvent onChangeMonthCallback { get { return m_onChangeMonthCallback; } set { m_onChangeMonthCallback = value; } }
	public syvelinGui3dYearCalendarProControllerDaySelectedEvent onDaySelectedCallback { get { return m_onDaySelectedCallback; } set { m_onDaySelectedCallback = value; } }
	public syvelinGui3dYearCalendarProControllerGfxEvent onGfxStateCallback { get { return m_onGfxStateCallback; } set { m_onGfxStateCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.onLayerChangedCallback += (oObj, previousLayer) =>
		{
			m_titleBar.item.layer = oObj.layer;
			foreach (syvelinIGui3dButtonProController _day in m_days) _day.item.layer = oObj.layer;
		};
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) =>
		{
			m_titleBar.item.transparency = transparency;
			foreach (syvelinIGui3dButtonProController _day in m_days) _day.item.transparency = transparency;
		};

		m_titleBar = syvelin.Unity.Gui.System.CreateTitleBar();
		m_titleBar.item.transform.parent = _gameObject.transform;
		m_titleBar.buttonLeft.onClickedCallback += (sender) => { change_month(-1, m_onPreviousCallback); };
		m_titleBar.buttonRight.onClickedCallback += (sender) => { change_month(1, m_onNextCallback); };
		for (int i = 0; i < m_days.Length; i++)
		{
			m_days[i] = syvelin.Unity.Gui.System.CreateButton(m_item, string.Empty, m_zHeight);
			m_days[i].onClickedCallback += on_day_clicked;
		}
		SelectMonthYear(DateTime.Today);
	}

	public void onDestroy()
	{
		m_item.Term();
	}

	/// <summary>
	/// Shows the month of date
	/// </summary>
	public void SelectMonthYear(DateTime date)
	{
		m_currentMonthYear = new DateTime(date.Year, date.Month, 1);
		Draw();
	}

	/// <summary>
	/// The selection becomes days
	/// </summary>
	public void SelectDays(DateTime[] days)
	{
		m_selectedDays.Clear();
		foreach (DateTime _day in days)
		{
			m_selectedDays.Add(_day.Date);
		}
		Draw();
	}

	public DateTime[] GetSelectedDays()
	{
		return m_selectedDays.ToArray();
	}

	/// <summary>
	/// Writes the month in the title bar and the day numbers on the buttons of the current month (the
	/// others are hidden), their selected and disabled states, and hands each state to onGfxStateCallback
	/// </summary>
	public void Draw()
	{
		m_titleBar.label = m_currentMonthYear.ToString("MMMM yyyy", CultureInfo.InvariantCulture);
		for (int i = 0; i < m_days.Length; i++)
		{
			DateTime _date = day_of(i);
			syvelinIGui3dButtonProController _day = m_days[i];
			_day.item.isActive = _date.Month == m_currentMonthYear.Month;
			if (!_day.item.isActive)
			{
				continue;
			}
			_day.label = _date.Day.ToString();
			_day.disable = _date < m_min || _date > m_max;
			_day.selected = m_selectedDays.Contains(_date);
			syvelinGui3dButtonProController.EGfxState _eState = _day.disable ? syvelinGui3dButtonProController.EGfxState.Disable : _day.selected ? syvelinGui3dButtonProController.EGfxState.Selected : syvelinGui3dButtonProController.EGfxState.NotSelected;
			if (m_onGfxStateCallback != null) m_onGfxStateCallback(this, _date == DateTime.Today, _date, _day, _eState);
		}
	}

	// the title bar takes a seventh of the height on top (or at the bottom), the six weeks the rest
	public void Update()
	{
		Vector3 _size = m_item.size;
		Vector3 _cell = new Vector3(_size.x / 7f, _size.y / 7f, 0f);
		float _top = m_bottomTitleBar ? 0f : -_cell.y;
		m_titleBar.item.size = new Vector3(_size.x, _cell.y, 0f);
		m_titleBar.item.transform.localPosition = new Vector3(0f, m_bottomTitleBar ? _cell.y - _size.y : 0f, m_zHeight);
		m_titleBar.Update();
		for (int i = 0; i < m_days.Length; i++)
		{
			m_days[i].item.size = _cell;
			m_days[i].item.transform.localPosition = new Vector3(_cell.x * (i % 7), _top - _cell.y * (i / 7), m_zHeight);
			m_days[i].Update();
		}
		m_item.mesh.Update();
		Draw();
	}

	// date on the button at index: the grid starts on the monday of the week of the first of the month
	private DateTime day_of(int index)
	{
		int _offset = ((int)m_currentMonthYear.DayOfWeek + 6) % 7;
		return m_currentMonthYear.AddDays(index - _offset);
	}

	// goes to the month before or after unless it lies all out of min..max
	private void change_month(int months, syvelinGui3dYearCalendarProControllerEvent oCallback)
	{
		DateTime _month = m_currentMonthYear.AddMonths(months);
		if (_month > m_max || _month.AddMonths(1).AddDays(-1) < m_min)
		{
			return;
		}
		SelectMonthYear(_month);
		if (oCallback != null) oCallback(this);
		if (m_onChangeMonthCallback != null) m_onChangeMonthCallback(this);
	}

	private void on_day_clicked(syvelinIGui3dButtonProController button)
	{
		m_selectedDate = day_of(Array.IndexOf(m_days, button));
		if (!m_selectedDays.Remove(m_selectedDate))
		{
			m_selectedDays.Add(m_selectedDate);
		}
		Draw();
		if (m_onDaySelectedCallback != null) m_onDaySelectedCallback(this, button);
	}
}
