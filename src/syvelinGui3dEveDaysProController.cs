using System.Collections.Generic;
using UnityEngine;

//
//  Eve days: the days pro with one day shown (selectedDay); in editMode more days are selected
//  at once, their change goes to onDaysChangeCallback, else the shown day's to onDayChangeCallback
//
public class syvelinGui3dEveDaysProController : syvelinGui3dDaysProController, syvelinIGui3dEveDaysProController
{
	private syvelinGui3dMeshText				m_text;
	private bool								m_editMode;
	private syvelinGui3dEveDaysChangeProEvent	m_onDayChangeCallback;
	private syvelinGui3dEveDaysChangeProEvent	m_onDaysChangeCallback;

	public new syvelinIGui3dMeshText text { get { return m_text; } }

	public syvelinGui3dEveDaysChangeProEvent onDayChangeCallback { get { return m_onDayChangeCallback; } set { m_onDayChangeCallback = value; } }
	public syvelinGui3dEveDaysChangeProEvent onDaysChangeCallback { get { return m_onDaysChangeCallback; } set { m_onDaysChangeCallback = value; } }

	/// <summary>
	/// First selected day, 0 is monday
	/// </summary>
	public int selectedDay
	{
		get
		{
			List<int> _days = GetSelectedDayList;
			return _days.Count > 0 ? _days[0] : -1;
		}
		set { maskDays = 1 << value; }
	}

	/// <summary>
	/// More days selected at once; leaving it keeps the first one
	/// </summary>
	public bool editMode
	{
		get { return m_editMode; }
		set
		{
			m_editMode = value;
			multiSelection = value;
			if (!value && selectedDay >= 0)
			{
				selectedDay = selectedDay;
			}
		}
	}

	public List<int> GetSelectedDayList
	{
		get
		{
			List<int> _days = new List<int>();
			for (int i = 0; i < days.Length; i++)
			{
				if ((maskDays & (1 << i)) != 0) _days.Add(i);
			}
			return _days;
		}
	}

	public new void onAwake(MonoBehaviour behaviour)
	{
		base.onAwake(behaviour);
		toggle = true;
		multiSelection = false;
		alwaysOneSelected = true;
		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "label";
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.transform.parent = behaviour.gameObject.transform;
		m_text.transform.localPosition = new Vector3(0f, 0f, zHeight);
		m_text.gameObject.layer = behaviour.gameObject.layer;
		onChangeCallback += (sender) =>
		{
			syvelinGui3dEveDaysChangeProEvent _callback = m_editMode ? m_onDaysChangeCallback : m_onDayChangeCallback;
			if (_callback != null) _callback(this);
		};
	}

	public new void onDestroy()
	{
		m_text.Term();
		base.onDestroy();
	}
}
