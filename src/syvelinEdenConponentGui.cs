/*
 * Keeps the hide and interactive rules as a mode plus a watched parameter id and value. The
 * Set…Data calls update the flags whenever a value arrives for the watched id. isHide and
 * isInteractive only read those flags in Logic mode. States and named parts are plain id-keyed
 * maps, where a later add under the same key replaces the earlier entry.
 */
using System.Collections.Generic;
using UnityEngine;

//
//  How an Eden component shows: its view mode, when it hides and when it takes input (never, always, or by the
//  logic: while the parameter prmID holds prmValue), its saved states and its named parts
//
public class syvelinEdenConponentGui : syvelinIEdenConponentGui
{
	private syvelinEEdenConponentGuiViewMode			m_viewMode = syvelinEEdenConponentGuiViewMode.Classic;
	private syvelinEEdenComponentGuiHideMode			m_hideMode = syvelinEEdenComponentGuiHideMode.Never;
	private syvelinEEdenComponentGuiInteractiveMode	m_interactiveMode = syvelinEEdenComponentGuiInteractiveMode.Always;
	private uint									m_hidePrmID, m_interactivePrmID;
	private object									m_hidePrmValue, m_interactivePrmValue;
	/// <summary>
	/// m_isHide starts false and m_isInteractive true, so in Logic mode a part is shown and takes
	/// input until the first value for its parameter arrives.
	/// </summary>
	private bool									m_isHide, m_isInteractive = true;
	private bool									m_readOnly, m_enableCircle;
	private Dictionary<int, object>				m_states = new Dictionary<int, object>();
	private Dictionary<string, GameObject>			m_components = new Dictionary<string, GameObject>();
	private syvelinEdenConponentGuiViewCallback		m_onViewCallback;

	public syvelinEEdenConponentGuiViewMode viewMode { get { return m_viewMode; } set { m_viewMode = value; } }
	/// <summary>
	/// Read-only here: SetHideMode changes the mode together with the parameter it watches.
	/// </summary>
	public syvelinEEdenComponentGuiHideMode hideMode { get { return m_hideMode; } }
	/// <summary>
	/// Example: in Logic mode watching parameter 5 for "1", the part hides only after
	/// SetHideData(5, 1); Always hides regardless of data.
	/// </summary>
	public bool isHide { get { return m_hideMode == syvelinEEdenComponentGuiHideMode.Always || (m_hideMode == syvelinEEdenComponentGuiHideMode.Logic && m_isHide); } }
	public syvelinEEdenComponentGuiInteractiveMode interactiveMode { get { return m_interactiveMode; } }
	public bool isInteractive { get { return m_interactiveMode == syvelinEEdenComponentGuiInteractiveMode.Always || (m_interactiveMode == syvelinEEdenComponentGuiInteractiveMode.Logic && m_isInteractive); } }
	public bool readOnly { get { return m_readOnly; } set { m_readOnly = value; } }
	public bool enableCircle { get { return m_enableCircle; } set { m_enableCircle = value; } }
	public syvelinEdenConponentGuiViewCallback onViewCallback { get { return m_onViewCallback; } set { m_onViewCallback = value; } }

	public void SetHideMode(syvelinEEdenComponentGuiHideMode eMode, uint prmID = 0, object prmValue = null)
	{
		m_hideMode = eMode;
		m_hidePrmID = prmID;
		m_hidePrmValue = prmValue;
	}

	public void SetHideData(uint prmID = 0, object prmValue = null)
	{
		// Values for other parameter ids are ignored. A later non-matching value for the watched
		// id clears the flag again.
		if (prmID == m_hidePrmID) m_isHide = same(prmValue, m_hidePrmValue);
	}

	public void SetInteractiveMode(syvelinEEdenComponentGuiInteractiveMode eMode, uint prmID = 0, object prmValue = null)
	{
		m_interactiveMode = eMode;
		m_interactivePrmID = prmID;
		m_interactivePrmValue = prmValue;
	}

	public void SetInteractiveData(uint prmID = 0, object prmValue = null)
	{
		// Same rule as SetHideData, applied to the interactive flag.
		if (prmID == m_interactivePrmID) m_isInteractive = same(prmValue, m_interactivePrmValue);
	}

	public object GetState(int id)
	{
		object _state;
		// An unknown id gives null rather than throwing.
		return m_states.TryGetValue(id, out _state) ? _state : null;
	}

	public void AddState(int id, object state) { m_states[id] = state; }

	// the current state is the view mode
	public void AddCurrentStateAs(int id) { AddState(id, m_viewMode); }

	public GameObject GetComponent(string strId)
	{
		GameObject _component;
		// A null strId makes the dictionary throw ArgumentNullException; an unknown id gives null.
		return m_components.TryGetValue(strId, out _component) ? _component : null;
	}

	public void AddComponent(string strId, GameObject component) { m_components[strId] = component; }

	// values compare as their texts (a frame's value against the one set)
	private static bool same(object a, object b)
	{
		// Both values are turned into text with the invariant culture, so the int 1, the float 1f
		// and the string "1" all compare equal, and 1.5f matches "1.5".
		return string.Equals(System.Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture), System.Convert.ToString(b, System.Globalization.CultureInfo.InvariantCulture));
	}
}
