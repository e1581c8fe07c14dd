using System;
using System.Collections.Generic;
using System.Linq;
using syvelin;

/**
 * \brief syvelinTimerWeekCollection class is a helper to manage all timers.
 */
public class syvelinTimerWeekCollection
{
	public syvelinTimerWeekCollection()
	{
	}
	
	/**
	* Copy constructor.
	*/
	public syvelinTimerWeekCollection(syvelinTimerWeekCollection source)
	{
		foreach (KeyValuePair<string, syvelinTimerWeek> timer in source.m_timers)
        {
			m_timers.Add(timer.Key, new syvelinTimerWeek(timer.Value));
        }
		m_defaultTimer = source.m_defaultTimer;
		m_defaultTimerID = source.m_defaultTimerID;
	}
	
	~syvelinTimerWeekCollection()
	{
		m_timers.Clear();
	}
	
	/**
	 * Build a collection from json data.
	 * @param strJsonData The string json formatted.
	 */
	public void BuildFromJsonData(string strJsonData)
	{
		try
		{
			DeleteAllTimersWeek();
		
			JSONNode jsonData = JSON.Parse(strJsonData);
			if(jsonData != null)
			{
				JSONArray jsonTimers = jsonData["timers"].AsArray;
				for(int i = 0; i < jsonTimers.Count; i++)
				{
					JSONNode jsonTimer = jsonTimers[i];
					syvelinTimerWeek newTimer = new syvelinTimerWeek();
					newTimer.BuildFromJsonData(jsonTimer.ToString());
					m_timers.Add(newTimer.name, newTimer);
				}
			}
		}
		catch(Exception e)
		{
			DeleteAllTimersWeek();
			syvelin.Console.WriteLine(e);
		}
	}
	
	/**
	 * Gets the count of timer.
	 * @return The total number of timers.
	 */
	public int TimerWeekCount
	{
		get
		{
			return m_timers.Count;
		}
	}
	
	/**
	 * Set the parameter of a request.
	 * @param paramterID The id of a request.
	 */
	public void SetParameterID(uint paramterID)
	{
		foreach (KeyValuePair<string, syvelinTimerWeek> timer in m_timers)
        {
			syvelinTimerWeek timerWeek = timer.Value;
			timerWeek.pid = paramterID;
        }
	}

    /**
     * Try to add the new timer in collection.
     * @param strUniqueName The unique name of the new timer.
     * @param timerID The id available for the new timer.
     * @param bDefault Is a default timer ?
     */
	public syvelinTimerWeek AddTimerWeek(string strUniqueName, uint timerID, bool bDefault = false)
	{
		syvelinTimerWeek timerWeek = null;
		
		if(!m_timers.ContainsKey(strUniqueName))
		{
			timerWeek = new syvelinTimerWeek(strUniqueName, timerID);
			m_timers.Add(strUniqueName, timerWeek);
			
			if(bDefault)
			{
				m_defaultTimer = strUniqueName;
				m_defaultTimerID = timerID;
			}
		}
		
		return timerWeek;
	}

    /**
     * Is the timer a default timer or not ?
     * @param strUniqueName The unique name of the search timer.
     * @return true if a timer is a default timer.
     */
	public bool IsDefaultTimerWeek(string strUniqueName)
	{
		return m_defaultTimer == strUniqueName;
	}

    /**
     * Is the timer a default timer or not ?
     * @param timerWeek The timer instance to test.
     * @return true if a timer is a default timer.
     */
	public bool IsDefaultTimerWeek(syvelinTimerWeek timerWeek)
	{
		return m_defaultTimer == timerWeek.name;
	}
	
	/**
     * Is the timer a default timer or not ?
     * @param index The index of the timer to test.
     * @return true if a timer is a default timer.
     */
	public bool IsDefaultTimerWeek(int index)
	{
		syvelinTimerWeek timerWeek = GetTimerWeekByIndex(index);
		
		return timerWeek != null && m_defaultTimer == timerWeek.name;
	}

    /**
     * Gets the default timer id.
     */
	public uint GetDefaultTimerID()
	{
		return m_defaultTimerID;
	}

    /**
     * Gets a timer by its name.
     * @param strUniqueName The unique name to find.
     * @return The timer or null if not exists.
     */
	public syvelinTimerWeek GetTimerWeekByName(string strUniqueName)
	{
		syvelinTimerWeek timerWeek = null;
		
		if(m_timers.ContainsKey(strUniqueName))
		{
			timerWeek = m_timers[strUniqueName];
		}
		
		return timerWeek;
	}

    /**
     * Gets a timer by its index.
     * @param index The index of the timer.
     * @return The timer or null if not exists.
     */
	public syvelinTimerWeek GetTimerWeekByIndex(int index)
	{
		syvelinTimerWeek timerWeek = null;
		
		if(index >= 0 && index < m_timers.Count)
		{
			int iIndex = 0;
			foreach (KeyValuePair<string, syvelinTimerWeek> timer in m_timers)
			{
				if(iIndex == index)
				{
					return timer.Value;
				}
				iIndex++;
			}
		}
		
		return timerWeek;
	}

    /**
     * Gets a timer by its id.
     * @param tid The id of the timer.
     * @return The timer or null of not exists.
     */
	public syvelinTimerWeek GetTimerWeekByID(uint tid)
	{
		syvelinTimerWeek timerWeek = null;
		
		foreach (KeyValuePair<string, syvelinTimerWeek> timer in m_timers)
        {
			if(timer.Value.tid == tid)
			{
				return timer.Value;
			}
        }
		
		return timerWeek;
	}

    /**
     * Gets all timers identifiers.
     */
	public uint[] GetAllTimersWeekIDs()
	{
		uint[] ids = new uint[m_timers.Count];
		int index = 0;
		foreach (KeyValuePair<string, syvelinTimerWeek> timer in m_timers)
        {
			ids[index] = timer.Value.tid;
			index++;
        }
		return ids;
	}

    /**
     * Gets all timers name.
     */
	public string[] GetAllTimersWeekNames()
	{
		string[] names = new string[m_timers.Count];
		int index = 0;
		foreach (KeyValuePair<string, syvelinTimerWeek> timer in m_timers)
        {
			names[index] = timer.Key;
			index++;
        }
		return names;
	}

    /**
     * Removes a timer from the collection.
     * @param strUniqueName The unique name of the timer to remove.
     */
	public void RemoveTimerWeek(string strUniqueName)
	{
		if(m_timers.ContainsKey(strUniqueName))
		{
			syvelinTimerWeek timer = m_timers[strUniqueName];
			timer.DeleteAllEvents();
			m_timers.Remove(strUniqueName);
		}
	}

    /**
     * Deletes all timers.
     */
	public void DeleteAllTimersWeek()
	{
		foreach (KeyValuePair<string, syvelinTimerWeek> timer in m_timers)
        {
			syvelinTimerWeek timerWeek = timer.Value;
			timerWeek.DeleteAllEvents();
        }
		m_timers.Clear();
	}

    /**
     * Convert all timers to json format.
     */
	public override string ToString()
	{
		string json = "{\"timers\":[";
		
		int iTimersCount = m_timers.Count - 1;
		int iIndex = 0;
		
		foreach (KeyValuePair<string, syvelinTimerWeek> timer in m_timers)
        {
			syvelinTimerWeek timerWeek = timer.Value;
			if(iIndex == iTimersCount)
			{
				json += timerWeek;
			}
			else
			{
				json += timerWeek + ",";
			}
			iIndex++;
        }
		
		return json + "]}";
	}
	
	uint m_defaultTimerID;
	Dictionary<string, syvelinTimerWeek> m_timers = new Dictionary<string, syvelinTimerWeek>();
	string m_defaultTimer = string.Empty;
}
