using System;
using UnityEngine;

//
//  Editor of an event of a timer: a title bar (back on the left, delete on the right), the days of
//  the event, its time and a numeric pad that types the time digit by digit
//
public class syvelinGui3dEventProController : syvelinIGui3dEventProController
{
	private syvelinGui3dItem						m_item;
	private syvelinGui3dMeshText					m_text;
	private float									m_zHeight = -0.001f;
	private byte									m_hours;
	private byte									m_minutes;
	private int										m_cursor;
	private syvelinIGui3dTitleBarProController		m_titleBar;
	private syvelinIGui3dDaysProController			m_days;
	private syvelinIGui3dNumericPadProController	m_numericPad;
	private syvelinGui3dEventProControllerEvent		m_onBackCallback;
	private syvelinGui3dEventProControllerEvent		m_onDeleteCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return m_text; } }
	public float zHeight { get { return m_zHeight; } }

	public syvelinIGui3dTitleBarProController titleBar { get { return m_titleBar; } }
	public syvelinIGui3dDaysProController days { get { return m_days; } }
	public syvelinIGui3dNumericPadProController numericPad { get { return m_numericPad; } }
	public int maskDays { get { return m_days.maskDays; } set { m_days.maskDays = value; } }
	public byte hours { get { return m_hours; } set { m_hours = value; m_cursor = 0; show_time(); } }
	public byte minutes { get { return m_minutes; } set { m_minutes = value; m_cursor = 0; show_time(); } }

	public syvelinGui3dEventProControllerEvent onBackCallback { get { return m_onBackCallback; } set { m_onBackCallback = value; } }
	public syvelinGui3dEventProControllerEvent onDeleteCallback { get { return m_onDeleteCallback; } set { m_onDeleteCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { m_text.gameObject.layer = m_titleBar.item.layer = m_days.item.layer = m_numericPad.item.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { m_text.transparency = m_titleBar.item.transparency = m_days.item.transparency = m_numericPad.item.transparency = transparency; };

		m_text = new syvelinGui3dMeshText();
		m_text.Init();
		m_text.gameObject.name = "time";
		m_text.color = syvelin.Unity.Gui.System.skin.textColor;
		m_text.transform.parent = _gameObject.transform;
		m_text.gameObject.layer = _gameObject.layer;

		m_titleBar = syvelin.Unity.Gui.System.CreateTitleBar();
		m_titleBar.buttonRight.label = "X";
		m_titleBar.buttonLeft.onClickedCallback += (sender) => { if (m_onBackCallback != null) m_onBackCallback(this); };
		m_titleBar.buttonRight.onClickedCallback += (sender) => { if (m_onDeleteCallback != null) m_onDeleteCallback(this); };
		m_days = syvelin.Unity.Gui.System.CreateDays();
		m_days.toggle = true;
		m_days.alwaysOneSelected = true;
		m_numericPad = syvelin.Unity.Gui.System.CreateNumbericPad();
		m_numericPad.onNumberCallback += on_number;
		m_titleBar.item.transform.parent = m_days.item.transform.parent = m_numericPad.item.transform.parent = _gameObject.transform;
		show_time();
	}

	public void onDestroy()
	{
		m_text.Term();
		m_item.Term();
	}

	/// <summary>
	/// Sets the time and the day of the event to now
	/// </summary>
	public void SetNowDateTime()
	{
		DateTime _now = DateTime.Now;
		hours = (byte)_now.Hour;
		minutes = (byte)_now.Minute;
		maskDays = 1 << (((int)_now.DayOfWeek + 6) % 7);
	}

	// from the top: title bar, days and time a sixth of the height each, the numeric pad in the half left
	public void Update()
	{
		Vector3 _size = m_item.size;
		float _row = _size.y / 6f;
		m_titleBar.item.size = m_days.item.size = new Vector3(_size.x, _row, 0f);
		m_titleBar.item.transform.localPosition = new Vector3(0f, 0f, m_zHeight);
		m_days.item.transform.localPosition = new Vector3(0f, -_row, m_zHeight);
		m_text.containerSize = new Vector3(_size.x, _row, 0f);
		m_text.transform.localPosition = new Vector3(0f, -_row * 2f, m_zHeight);
		m_numericPad.item.size = new Vector3(_size.x, _size.y * 0.5f, 0f);
		m_numericPad.item.transform.localPosition = new Vector3(0f, -_size.y * 0.5f, m_zHeight);
		m_titleBar.Update();
		m_days.Update();
		m_numericPad.Update();
		m_text.Update();
		m_item.mesh.Update();
	}

	private void show_time()
	{
		m_text.text = m_hours.ToString("D2") + ":" + m_minutes.ToString("D2");
	}

	// the number goes at the cursor among the four digits of hhmm, then the cursor moves on;
	// hours above 23 and minutes above 59 are cut there
	private void on_number(syvelinIGui3dNumericPadProController sender)
	{
		char[] _digits = (m_hours.ToString("D2") + m_minutes.ToString("D2")).ToCharArray();
		_digits[m_cursor] = (char)('0' + sender.lastNumber);
		m_hours = (byte)Mathf.Min(23, int.Parse(new string(_digits, 0, 2)));
		m_minutes = (byte)Mathf.Min(59, int.Parse(new string(_digits, 2, 2)));
		m_cursor = (m_cursor + 1) % 4;
		show_time();
	}
}
