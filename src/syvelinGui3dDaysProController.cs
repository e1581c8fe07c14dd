using UnityEngine;

//
//  Days of the week: a row of seven buttons from monday to sunday, one bit of maskDays each;
//  a click selects its day (or deselects it when toggle) and hands the new mask to onChangeCallback
//
public class syvelinGui3dDaysProController : syvelinIGui3dDaysProController
{
	/// <summary>
	/// Bits of maskDays, monday first
	/// </summary>
	public const int MASK_MONDAYS = 1 << 0;
	public const int MASK_TUSDAYS = 1 << 1;
	public const int MASK_WEDNESDAYS = 1 << 2;
	public const int MASK_THURSDAYS = 1 << 3;
	public const int MASK_FRIDAYS = 1 << 4;
	public const int MASK_SATURDAYS = 1 << 5;
	public const int MASK_SUNDAYS = 1 << 6;

	// labels of the days, monday first
	internal static readonly string[] names = new string[] { "MO", "TU", "WE", "TH", "FR", "SA", "SU" };

	private syvelinGui3dItem						m_item;
	private float									m_zHeight = -0.001f;
	private int										m_maskDays;
	private bool									m_toggle;
	private bool									m_multiSelection = true;
	private bool									m_alwaysOneSelected;
	private syvelinIGui3dButtonProController[]		m_days = new syvelinIGui3dButtonProController[7];
	private syvelinGui3dDaysProControllerEvent		m_onChangeCallback;

	public syvelinIGui3dItem item { get { return m_item; } }
	public syvelinIGui3dMeshText text { get { return null; } }
	public float zHeight { get { return m_zHeight; } }

	public bool toggle { get { return m_toggle; } set { m_toggle = value; } }
	public bool multiSelection { get { return m_multiSelection; } set { m_multiSelection = value; } }
	public bool alwaysOneSelected { get { return m_alwaysOneSelected; } set { m_alwaysOneSelected = value; } }
	public syvelinIGui3dButtonProController[] days { get { return m_days; } }
	public syvelinGui3dDaysProControllerEvent onChangeCallback { get { return m_onChangeCallback; } set { m_onChangeCallback = value; } }

	public int maskDays
	{
		get { return m_maskDays; }
		set
		{
			m_maskDays = value;
			for (int i = 0; i < m_days.Length; i++)
			{
				m_days[i].selected = (value & (1 << i)) != 0;
			}
		}
	}

	public void onAwake(MonoBehaviour behaviour)
	{
		GameObject _gameObject = behaviour.gameObject;
		m_item = new syvelinGui3dItem();
		m_item.Init(_gameObject, _gameObject.GetComponent<BoxCollider>(), this);
		m_item.mesh.color = syvelin.Unity.Gui.System.skin.backgroundColor;
		m_item.onLayerChangedCallback += (oObj, previousLayer) => { foreach (syvelinIGui3dButtonProController _day in m_days) _day.item.layer = oObj.layer; };
		m_item.onSizeChangedCallback += (oObj, newSize, previousSize) => { Update(); };
		m_item.onTransparencyCallback += (transparency) => { foreach (syvelinIGui3dButtonProController _day in m_days) _day.item.transparency = transparency; };
		for (int i = 0; i < m_days.Length; i++)
		{
			int _index = i;
			m_days[i] = syvelin.Unity.Gui.System.CreateButton(m_item, names[i], m_zHeight);
			m_days[i].onClickedCallback += (sender) => { on_day_clicked(_index); };
		}
	}

	public void onDestroy()
	{
		m_item.Term();
	}

	public void Update()
	{
		Vector3 _size = m_item.size;
		float _width = _size.x / m_days.Length;
		for (int i = 0; i < m_days.Length; i++)
		{
			m_days[i].item.size = new Vector3(_width, _size.y, 0f);
			m_days[i].item.transform.localPosition = new Vector3(_width * i, 0f, m_zHeight);
			m_days[i].Update();
		}
		m_item.mesh.Update();
	}

	// a day that is not selected is added (or is the only one without multiSelection);
	// a selected day is taken off only when toggle and not when it is the last one and alwaysOneSelected
	private void on_day_clicked(int index)
	{
		int _bit = 1 << index;
		int _mask = m_multiSelection ? m_maskDays | _bit : _bit;
		if ((m_maskDays & _bit) != 0)
		{
			_mask = m_maskDays & ~_bit;
			if (!m_toggle || (_mask == 0 && m_alwaysOneSelected))
			{
				return;
			}
		}
		maskDays = _mask;
		if (m_onChangeCallback != null) m_onChangeCallback(this);
	}
}
