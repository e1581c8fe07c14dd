/*
 * Edits a weekly schedule of seven days by 24 hourly temperatures, kept in one flat array, plus an
 * on/off state button. The days row picks which day the 24 hour sliders show. show_day loads that
 * day's block into the sliders, and moving a slider writes back into the same block and raises
 * onTemperatureChangeCallback. When the days row reports a change in its edit mode, the shown
 * day's block is copied onto each selected day. Update puts the days and the state button on the
 * top row and the sliders in the 24 rows below.
 */
using UnityEngine;

//
//  Eve chronothermostat: the days on top with the state (program on) button at their right, and a
//  slider row per hour of the shown day below; the 168 temperatures are day * 24 + hour.
//  A slider tells onTemperatureChangeCallback; in the days' edit mode the shown day is copied onto
//  the days selected and onTemperaturesChangeCallback is told
//
public class syvelinGui3dEveChronothermostatProController : syvelinIGui3dEveChronothermostatProController
{
	private syvelinGui3dItem											m_item;
	private syvelinGui3dMeshText										m_text;
	private float														m_zHeight = -0.001f;
	private syvelinIGui3dEveDaysProController							m_days;
	private syvelinIGui3dButtonProController							m_state;
	private syvelinIGui3dEveChronothermostatSliderProController[]		m_hours = new syvelinIGui3dEveChronothermostatSliderProController[24];
	/// <summary>
	/// Index is day * 24 + hour, with monday as 0; wednesday at 13:00 is 2 * 24 + 13 = 61. Values
	/// are 0 until SetValue or a slider writes them.
	/// </summary>
	private float[]														m_temperatures = new float[168];
	private int															m_day;
	/// <summary>
	/// True while show_day pushes stored values into the sliders, so their change handlers neither
	/// write back nor raise onTemperatureChangeCallback.
	/// </summary>
	private bool														m_setting;
	private float														m_valueMin = 5f;
	private float														m_valueMax = 30f;
	private float														m_valueStep = 0.5f;

	private syvelinGui3dEveChronothermostatTemperaturesChangeProEvent	m_onTemperaturesChangeCallback;
	private syvelinGui3dEveChronothermostatTemperatureChangeProEvent	m_onTemperatureChangeCallback;
	private syvelinGui3dEveChronothermostatStateChangeProEvent			m_onStateChangeCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_text; } }
	public float zHeight { get { return m_zHeight; } }

	public float valueMin { get { return m_valueMin; } set { m_valueMin = value; foreach (syvelinIGui3dEveChronothermostatSliderProController _hour in m_hours) _hour.Slider.min = value; } }
	public float valueMax { get { return m_valueMax; } set { m_valueMax = value; foreach (syvelinIGui3dEveChronothermostatSliderProController _hour in m_hours) _hour.Slider.max = value; } }
	public float valueStep { get { return m_valueStep; } set { m_valueStep = value; foreach (syvelinIGui3dEveChronothermostatSliderProController _hour in m_hours) _hour.Slider.step = value; } }

	public syvelinGui3dEveChronothermostatTemperaturesChangeProEvent onTemperaturesChangeCallback { get { return m_onTemperaturesChangeCallback; } set { m_onTemperaturesChangeCallback = value; } }
	public syvelinGui3dEveChronothermostatTemperatureChangeProEvent onTemperatureChangeCallback { get { return m_onTemperatureChangeCallback; } set { m_onTemperatureChangeCallback = value; } }
	public syvelinGui3dEveChronothermostatStateChangeProEvent onStateChangeCallback { get { return m_onStateChangeCallback; } set { m_onStateChangeCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onLayerChangedCallback += (oObj, previousLayer) =>
		{
			m_days.item.layer = m_state.item.layer = oObj.layer;
			foreach (syvelinIGui3dEveChronothermostatSliderProController _hour in m_hours) _hour.item.layer = oObj.layer;
		};

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.transform.parent = _gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, m_zHeight);

		m_days = syvelin.Unity.Gui.System.CreateObject().AddComponent<syvelinGui3dEveDaysPro>().syvelinController;
		m_days.item.transform.parent = _gameObject.transform;
		m_days.selectedDay = 0;
		// Switching the shown day reloads all 24 sliders from that day's block.
		m_days.onDayChangeCallback += (sender) => { m_day = sender.selectedDay; show_day(); };
		m_days.onDaysChangeCallback += (sender) =>
		{
			// Copies the shown day's 24 values onto each selected day. For example, shown day 0
			// with days 2 and 4 selected copies indices 0..23 onto 48..71 and 96..119.
			foreach (int _day in sender.GetSelectedDayList)
			{
				System.Array.Copy(m_temperatures, m_day * 24, m_temperatures, _day * 24, 24);
			}
			if (m_onTemperaturesChangeCallback != null) m_onTemperaturesChangeCallback(this);
		};

		m_state = syvelin.Unity.Gui.System.CreateButton(m_item, string.Empty, m_zHeight);
		m_state.item.name = "_state";
		m_state.toggle = true;
		m_state.onClickedCallback += (sender) => { if (m_onStateChangeCallback != null) m_onStateChangeCallback(this); };

		for (int i = 0; i < m_hours.Length; i++)
		{
			int _hour = i;
			m_hours[i] = syvelin.Unity.Gui.System.CreateObject().AddComponent<syvelinGui3dEveChronothermostatSliderPro>().syvelinController;
			m_hours[i].item.transform.parent = _gameObject.transform;
			m_hours[i].sliderID = i;
			m_hours[i].text.text = i.ToString("00") + ":00";
			m_hours[i].Slider.min = m_valueMin;
			m_hours[i].Slider.max = m_valueMax;
			m_hours[i].Slider.step = m_valueStep;
			m_hours[i].Slider.onChangeCallback += (sender) =>
			{
				if (m_setting) return;
				// The hour is captured per slider in _hour, but the day is read when the slider
				// fires, so the value lands in the block of the day shown at that moment.
				m_temperatures[m_day * 24 + _hour] = sender.value;
				if (m_onTemperatureChangeCallback != null) m_onTemperatureChangeCallback(this, m_day, _hour, sender.value);
			};
		}
	}

	public void onDestroy()
	{
		m_text.Term();
		m_item.Term();
	}

	public void Update()
	{
		Vector3 _size = m_item.size;
		// One row per hour plus one for the days. A height of 2.5 gives rows of 0.1; the days take
		// the width less one row, and the square state button fills the rest at the right.
		float _row = _size.y / (m_hours.Length + 1);
		m_days.item.size = new Vector3(_size.x - _row, _row, 0f);
		m_days.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_days.Update();
		m_state.item.size = new Vector3(_row, _row, 0f);
		m_state.item.transform.localPosition = new Vector3(_size.x - _row, 0f, m_zHeight);
		m_state.Update();
		for (int i = 0; i < m_hours.Length; i++)
		{
			m_hours[i].item.size = new Vector3(_size.x, _row, 0f);
			// Hour i sits i + 1 rows below the top row, so with rows of 0.1, 00:00 is at -0.1 and
			// 23:00 at -2.4.
			m_hours[i].item.transform.localPosition = new Vector3(0f, -(i + 1) * _row, m_zHeight);
			m_hours[i].Update();
		}
		m_text.containerSize = _size;
		m_text.Update();
		m_item.mesh.Update();
	}

	public void SetValue(float[] value)
	{
		// Copies at most 168 values; a shorter array leaves the later hours as they were. show_day
		// then refreshes the sliders without raising either temperature callback.
		System.Array.Copy(value, m_temperatures, Mathf.Min(value.Length, m_temperatures.Length));
		show_day();
	}

	public void SetValue(bool newState)
	{
		m_state.selected = newState;
	}

	public float[] GetTemperaturesValue()
	{
		// Returns the stored array itself, so a caller's edits change the temperatures without the
		// sliders being refreshed.
		return m_temperatures;
	}

	public bool GetStateValue()
	{
		return m_state.selected;
	}

	private void show_day()
	{
		m_setting = true;
		for (int i = 0; i < m_hours.Length; i++)
		{
			m_hours[i].Slider.SetValue(m_temperatures[m_day * 24 + i]);
			// Invoked directly so the slider's other handlers react to the new value. The handler
			// added in onAwake returns at once because m_setting is true.
			m_hours[i].Slider.onChangeCallback(m_hours[i].Slider);
		}
		m_setting = false;
	}
}
