/*
 * Edits a schedule of 168 values: one per hour for seven days, stored day after day in one array
 * at index day * 24 + hour. onAwake builds a top row of day buttons, a middle hours area with a
 * column chart of the selected day, and a bottom row of mode, copy, paste and edit buttons. Every
 * change, whether a day selection, data, parameters, mode, paste or an edit click, ends in Update,
 * which lays out the rows and redraws the chart and the current-hour text. A press in the hours
 * area while in edit mode turns the pointer's hit point into an hour and a value.
 */
using System;
using UnityEngine;

public delegate void syvelinTunerWeekOnModeChangeCallback(int status);

//
//  Week tuner: a value an hour for the seven days of the week; the day buttons choose the day shown
//  by the tuner (one column an hour); in edit mode a click on the tuner sets the hour under the pointer
//  to the value at its height; on / off choose the mode (status 0 / 1), copy and paste move a day
//
public class syvelinGui3dTunerWeekController : syvelinIGui3dTunerWeekController
{
	private const int							HOURS = 24;
	private const int							DAYS = 7;

	private syvelinGui3dItem					m_item;
	private syvelinGui3dMeshText				m_text;
	private float								m_zHeight = -0.01f;
	private syvelinIGui3dButtonController[]		m_days = new syvelinIGui3dButtonController[DAYS];
	private syvelinIGui3dButtonController		m_btnOn;
	private syvelinIGui3dButtonController		m_btnOff;
	private syvelinIGui3dButtonController		m_btnPaste;
	private syvelinIGui3dButtonController		m_btnCopy;
	private syvelinIGui3dButtonController		m_btnEdit;
	private syvelinIGui3dButtonController		m_hours;
	private syvelinGui3dMeshChart				m_chart;
	private float[]								m_hoursWeekValues = new float[HOURS * DAYS];
	private float[]								m_copy;
	/// <summary>
	/// The day shown and edited, from 0 for Monday to 6 for Sunday; it picks a block of 24 values
	/// in m_hoursWeekValues.
	/// </summary>
	private byte								m_day;
	private bool								m_manual;
	private bool								m_edit;
	private float								m_min = 0f;
	private float								m_max = 1f;
	/// <summary>
	/// Step that edited values are rounded to; 0 or less turns rounding off.
	/// </summary>
	private float								m_snap = 0.1f;
	private string								m_suffix = string.Empty;
	private syvelinSliderFormatInfoCallback		m_onFormatCallBack;
	private syvelinTunerWeekOnModeChangeCallback m_onModeChangeCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_text; } }
	public float zHeight { get { return m_zHeight; } }

	public syvelinIGui3dButtonController btnOn { get { return m_btnOn; } }
	public syvelinIGui3dButtonController btnOff { get { return m_btnOff; } }
	public syvelinIGui3dButtonController btnPaste { get { return m_btnPaste; } }
	public syvelinIGui3dButtonController btnCopy { get { return m_btnCopy; } }
	public syvelinIGui3dButtonController btnEdit { get { return m_btnEdit; } }

	/// <summary>
	/// The values of the week, an hour after the other from monday 0:00
	/// </summary>
	public float[] hoursWeekValues { get { return m_hoursWeekValues; } }
	/// <summary>
	/// The On button shows as selected when not manual, and Off shows as selected when manual, so
	/// exactly one of them appears selected.
	/// </summary>
	public bool manual { get { return m_manual; } set { m_manual = value; m_btnOn.selected = !value; m_btnOff.selected = value; Update(); } }
	public bool edit { get { return m_edit; } set { m_edit = value; m_btnEdit.selected = value; Update(); } }
	public syvelinTunerWeekOnModeChangeCallback onModeChangeCallback { get { return m_onModeChangeCallback; } set { m_onModeChangeCallback = value; } }

	public void onAwake(GameObject oObj)
	{
		m_item = new syvelinGui3dItem();
		m_item.Init(oObj, oObj.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelinGui3dSystem.backgroundColorWidget;
		m_item.onSizeChangedCallback += (oObject, newSize, previousSize) => { Update(); };
		m_item.onLayerChangedCallback += (oObject, previousLayer) => { on_layer(oObject.layer); };

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.anchor = TextAnchor.UpperCenter;
		m_text.fontSize = syvelinGui3dSystem.fontSize;
		m_text.color = syvelinGui3dSystem.fontColor;
		m_text.transform.parent = oObj.transform;

		string[] _names = System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.AbbreviatedDayNames;
		for (byte i = 0; i < DAYS; i++)
		{
			// A fresh copy for each pass gives every handler its own day. Capturing i instead
			// would leave all seven handlers with its final value, 7.
			byte _day = i;
			// AbbreviatedDayNames begins with Sunday. The offset makes button 0 Monday (index 1),
			// and button 6 wraps to Sunday (index 0).
			m_days[i] = create_button(_names[(i + 1) % DAYS]);
			m_days[i].onClickedCallback += (oBtn) => { SelectDay(_day); };
		}
		m_btnOn = create_button("On");
		// On sets manual off and reports status 0; Off sets manual on and reports status 1.
		m_btnOn.onClickedCallback += (oBtn) => { set_mode(false); };
		m_btnOff = create_button("Off");
		m_btnOff.onClickedCallback += (oBtn) => { set_mode(true); };
		m_btnCopy = create_button("Copy");
		// Each copy takes a new array, so a later paste uses the values as they were at the moment
		// of copying.
		m_btnCopy.onClickedCallback += (oBtn) => { m_copy = new float[HOURS]; Array.Copy(m_hoursWeekValues, m_day * HOURS, m_copy, 0, HOURS); };
		m_btnPaste = create_button("Paste");
		// Paste does nothing until a copy has been made.
		m_btnPaste.onClickedCallback += (oBtn) => { if (m_copy != null) { Array.Copy(m_copy, 0, m_hoursWeekValues, m_day * HOURS, HOURS); Update(); } };
		m_btnEdit = create_button("Edit");
		m_btnEdit.onClickedCallback += (oBtn) => { edit = !m_edit; };

		m_hours = create_button(string.Empty);
		m_hours.item.name = "hours";
		m_hours.onDownCallback += on_hours_down;
		m_chart = new syvelinGui3dMeshChart();
		m_chart.Init();
		m_chart.transform.parent = m_hours.item.transform;
		m_chart.color = syvelinGui3dSystem.skin.selectionColor;
		// Puts every part on the item's current layer; later changes arrive through the layer
		// callback.
		on_layer(oObj.layer);
	}

	public void onDestroy()
	{
		m_chart.Term();
		m_text.Term();
		m_item.Term();
	}

	public syvelinIGui3dButtonController GetDay(byte id)
	{
		// id must be 0 to 6, otherwise the array access throws.
		return m_days[id];
	}

	public void SelectDay(byte id)
	{
		m_day = id;
		for (int i = 0; i < DAYS; i++)
		{
			m_days[i].selected = i == id;
		}
		Update();
	}

	public void SelectToday()
	{
		// DayOfWeek counts from Sunday as 0. Adding 6 moves it to a Monday-first index: Sunday 0
		// becomes 6 and Monday 1 becomes 0.
		SelectDay((byte)(((int)DateTime.Now.DayOfWeek + 6) % DAYS));
	}

	public void SetParameters(float min, float max, float snap, string suffix, syvelinSliderFormatInfoCallback onFormatCallBack = null)
	{
		m_min = min;
		m_max = max;
		m_snap = snap;
		m_suffix = suffix;
		m_onFormatCallBack = onFormatCallBack;
		Update();
	}

	public void SetData(float[] hoursWeek)
	{
		// Copies no more than both lengths allow. A shorter array changes only the first hours of
		// the week and leaves the rest as they were, and a longer one is cut at 168 values.
		Array.Copy(hoursWeek, m_hoursWeekValues, Mathf.Min(hoursWeek.Length, m_hoursWeekValues.Length));
		Update();
	}

	/// <summary>
	/// Days on the top row, the hours of the day in the middle, on / off / copy / paste / edit on the bottom row
	/// </summary>
	public void Update()
	{
		Vector3 _size = m_item.size;
		// The height is split into five equal rows: one for the days, three for the hours area and
		// one for the bottom buttons.
		float _row = _size.y / 5f;
		layout_row(m_days, 0f, _size.x, _row);
		// The bottom row's y is one row above minus the full height. For a height of 1 it sits at
		// -0.8.
		layout_row(new syvelinIGui3dButtonController[] { m_btnOn, m_btnOff, m_btnCopy, m_btnPaste, m_btnEdit }, _row - _size.y, _size.x, _row);
		m_hours.item.size = new Vector3(_size.x, _row * 3f, 0f);
		m_hours.item.transform.localPosition = new Vector3(0f, -_row, m_zHeight);
		m_hours.Update();

		// a column an hour, from the bottom left corner of the hours
		float _width = 1f / HOURS;
		m_chart.SetBars(HOURS);
		for (int h = 0; h < HOURS; h++)
		{
			// Each hour gets 1/24 of the canvas width, with 80% and 20% of that slot passed as the
			// two bar widths.
			m_chart.SetBarProperties(h, _width * 0.8f, _width * 0.2f, 1);
			// Bars are measured from min and never go below 0, so values under min draw as empty
			// columns.
			m_chart.SetBarStepProperties(h, 0, Mathf.Max(0f, m_hoursWeekValues[m_day * HOURS + h] - m_min), m_chart.color);
		}
		m_chart.eType = EChartType.Column;
		m_chart.size = m_hours.item.size;
		// The canvas height is the range max - min, kept just above 0 so a range of zero still
		// gives a usable canvas.
		m_chart.canvasSize = new Vector3(1f, Mathf.Max(m_max - m_min, 0.0001f), 1f);
		m_chart.transform.localPosition = new Vector3(0f, -_row * 4f, m_zHeight);
		m_chart.Update();

		// The text shows the selected day's value at the current clock hour, not the hour being
		// edited.
		float _current = m_hoursWeekValues[m_day * HOURS + DateTime.Now.Hour];
		m_text.containerSize = _size;
		// A format callback, when set, replaces the plain number and suffix.
		m_text.text = m_onFormatCallBack != null ? m_onFormatCallBack(_current) : _current.ToString() + m_suffix;
		m_item.mesh.Update();
	}

	// in edit mode the hour under the pointer takes the value at its height
	private void on_hours_down(syvelinIGui3dButtonController oBtn)
	{
		RaycastHit _hit = syvelin.Unity.Gui.System.selectionManager.syvelinHitInfo;
		// Presses are ignored outside edit mode and when the current hit is not on the hours area
		// itself.
		if (!m_edit || _hit.collider == null || _hit.collider.gameObject != m_hours.item.gameObject)
		{
			return;
		}
		Vector3 _local = m_hours.item.transform.InverseTransformPoint(_hit.point);
		Vector3 _size = m_hours.item.size;
		// The x of the hit, as a share of the width, picks the hour. With a width of 2.4 and x
		// 1.25, 1.25 / 2.4 * 24 = 12.5, which truncates to hour 12; the clamp keeps edge hits
		// within 0..23.
		int _hour = Mathf.Clamp((int)(_local.x / _size.x * HOURS), 0, HOURS - 1);
		// Local y runs from -height at the bottom to 0 at the top, so adding 1 maps it to 0..1.
		// With a height of 0.6 and y -0.15, this gives 0.75, so the value is min + 0.75 * (max -
		// min).
		float _value = m_min + Mathf.Clamp01(_local.y / _size.y + 1f) * (m_max - m_min);
		if (m_snap > 0f)
		{
			_value = (float)syvelinMathUtility.RoundWithStep(_value, m_snap);
		}
		// The value is clamped after rounding, so a rounded value still stays within min..max.
		m_hoursWeekValues[m_day * HOURS + _hour] = Mathf.Clamp(_value, m_min, m_max);
		Update();
	}

	private void set_mode(bool bManual)
	{
		manual = bManual;
		// The callback runs after the buttons and layout have been updated for the new mode.
		if (m_onModeChangeCallback != null) m_onModeChangeCallback(bManual ? 1 : 0);
	}

	private void layout_row(syvelinIGui3dButtonController[] buttons, float y, float width, float height)
	{
		// The buttons split the width evenly: seven days share it in sevenths, and the five bottom
		// buttons in fifths.
		float _width = width / buttons.Length;
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].item.size = new Vector3(_width, height, 0f);
			buttons[i].item.transform.localPosition = new Vector3(_width * i, y, m_zHeight);
			buttons[i].Update();
		}
	}

	private syvelinIGui3dButtonController create_button(string label)
	{
		syvelinIGui3dButtonController _button = syvelinGui3dSystem.Create3dButton().syvelinController;
		_button.item.transform.parent = m_item.transform;
		_button.text.text = label;
		return _button;
	}

	private void on_layer(int layer)
	{
		m_text.gameObject.layer = m_chart.gameObject.layer = m_hours.item.layer = layer;
		foreach (syvelinIGui3dButtonController _button in m_days) _button.item.layer = layer;
		m_btnOn.item.layer = m_btnOff.item.layer = m_btnCopy.item.layer = m_btnPaste.item.layer = m_btnEdit.item.layer = layer;
	}
}
