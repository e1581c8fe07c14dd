using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using syvelin;

/**
 * \brief syvelinTimerWeek class is a helper to manage a timer of a request.
 */
public class syvelinTimerWeek
{
	/**
	* Class used to define an event inside a timer.
	*/
	public class Event
	{
		public Event(byte hour, byte minutes, byte seconds, byte daysMask, string value)
		{
			_hour = hour;
			_minutes = minutes;
			_seconds = seconds;
			_daysMask = daysMask;
			_value = value;
		}
		
		/**
		* Copy constructor.
		*/
		public Event(Event source)
		{
			_hour = source._hour;
			_minutes = source._minutes;
			_seconds = source._seconds;
			_daysMask = source._daysMask;
			_value = source._value;
		}
		
		/**
		* Get the hour of the event.
		* @return Return the hour of the event (0..23).
		*/
		public byte hour
		{
			get
			{
				return _hour;
			}
		}
		
		/**
		* Get the minutes of the event.
		* @return Return the minutes of the event (0..59).
		*/
		public byte minutes
		{
			get
			{
				return _minutes;
			}
		}
		
		/**
		* Get the seconds of the event.
		* @return Return the seconds of the event (0..59).
		*/
		public byte seconds
		{
			get
			{
				return _seconds;
			}
		}
		
		/**
		* Get the days mask of the event.
		* @return Return the days mask of the event (0..0x7F).
		*/
		public byte daysMask
		{
			get
			{
				return _daysMask;
			}
		}
		
		/**
		* Get the const value of the event.
		* @return Return the const value.
		*/
		public string value
		{
			get
			{
				return _value;
			}
		}
		
		/**
		* Convert event to json format.
		* @return Return the event in json format.
		*/
		public override string ToString()
		{
			return "{\"time\":\"" + hour.ToString("D2") + minutes.ToString("D2") + seconds.ToString("D2") + daysMask.ToString("X2") + "\",\"value\":\"" + value + "\"}";
		}
		
		byte _hour;
		byte _minutes;
		byte _seconds;
		byte _daysMask;
		string _value = string.Empty;
	};
	
	public syvelinTimerWeek()
	{
	}
	
	/**
	* Copy constructor.
	*/
	public syvelinTimerWeek(syvelinTimerWeek source)
	{
		m_tid = source.m_tid;
		m_pid = source.m_pid;
		m_name = source.m_name;
		m_bEnable = source.m_bEnable;
		
		foreach (KeyValuePair<string, List<Event>> events in source.m_events)
        {
			List<Event> listEvent = events.Value;
			List<Event> listNewEvent = new List<Event>();
			for(int i = 0; i < listEvent.Count; i++)
			{
				listNewEvent.Add(new Event(listEvent[i]));
			}
			m_events.Add(events.Key, listNewEvent);
        }
	}
	
	/**
	 * Constructor using specific parameters.
	 * @param name The name of the timer.
	 * @param tid The id of the timer.
	 * @param bEnable The enable state of the timer.
	 */
	public syvelinTimerWeek(string name, uint tid, bool bEnable = true)
	{
		m_tid = tid;
		m_name = name;
		m_bEnable = bEnable;
		m_pid = 0;
	}
	
	~syvelinTimerWeek()
	{
		DeleteAllEvents();
	}
	
	/**
	* Get the name set on the timer.
	* @return Return the name of the timer.
	*/
	public string name
	{
		get
		{
			return m_name;
		}
	}
	
	/**
	* Get the id set on the timer.
	* @return Return the id of the timer.
	*/
	public uint tid
	{
		get
		{
			return m_tid;
		}
	}
	
	/**
	* Get the assiociated parameter id.
	* @return Return the id of the associated parameter.
	*/
	public uint pid
	{
		set
		{
			m_pid = value;
		}
		
		get
		{
			return m_pid;
		}
	}
	
	/**
	* Get the enable state of the timer.
	* @return Return the enable state of the timer.
	*/
	public bool enable
	{
		set
		{
			m_bEnable = value;
		}
		
		get
		{
			return m_bEnable;
		}
	}
	
    /**
     * Gets the count of events.
     * @return Return the count of events.
     */
	public int EventsCount
	{
		get
		{
			return m_events.Values.Sum(events => events.Count);
		}
	}

    /**
     * Build a timer from Json data.
     * @param strJsonData The string json formatted.
     */
	public void BuildFromJsonData(string strJsonData)
	{
		try
		{
			DeleteAllEvents();
			m_pid = 0;
			m_name = string.Empty;
			m_bEnable = true;
			
			
			JSONNode jsonData = JSON.Parse(strJsonData);
			if(jsonData != null)
			{
				JSONNode jsonTID = jsonData["tid"];
				if(jsonTID == null)
				{
					throw new syvelinException(EError.Failed, "Invalid tid variable");
				}
				m_tid = (uint)jsonTID.AsInt;
				
				JSONNode jsonPID = jsonData["pid"];
				if(jsonPID == null)
				{
					throw new syvelinException(EError.Failed, "Invalid pid variable");
				}
				m_pid = (uint)jsonPID.AsInt;
				
				JSONNode jsonName = jsonData["name"];
				if(jsonName == null)
				{
					throw new syvelinException(EError.Failed, "Invalid id variable");
				}
				m_name = jsonName;
				
				m_bEnable = true;
				JSONNode jsonEnable = jsonData["enable"];
				if(jsonEnable != null)
				{
					m_bEnable = jsonEnable.AsInt > 0;
				}
				
				JSONArray jsonEvents = jsonData["events"].AsArray;
				for(int i = 0; i < jsonEvents.Count; i++)
				{
					JSONNode jsonEvent = jsonEvents[i];
					string time = jsonEvent["time"];
					byte hour = Byte.Parse(time.Substring(0, 2));
					byte minutes = Byte.Parse(time.Substring(2, 2));
					byte seconds = Byte.Parse(time.Substring(4, 2));
					byte daysMask = Byte.Parse(time.Substring(6, 2), NumberStyles.HexNumber);
					AddEvent(hour, minutes, seconds, daysMask, jsonEvent["value"]);
				}
			}
		}
		catch(Exception e)
		{
			DeleteAllEvents();
			syvelin.Console.WriteLine(e);
		}
	}
	
    /**
     * Builds the events from json if new master firmware.
     * @param aJsonEvents The json events array.
     */
	public void BuildEventsFromJson(JSONArray aJsonEvents)
	{
		try
		{
			DeleteAllEvents();
			
			for(int i = 0; i < aJsonEvents.Count; i++)
			{
				JSONNode jsonEvent = aJsonEvents[i];
				string time = jsonEvent["time"];
				byte hour = Byte.Parse(time.Substring(0, 2));
				byte minutes = Byte.Parse(time.Substring(2, 2));
				byte seconds = Byte.Parse(time.Substring(4, 2));
				byte daysMask = Byte.Parse(time.Substring(6, 2), NumberStyles.HexNumber);
				AddEvent(hour, minutes, seconds, daysMask, jsonEvent["value"]);
			}
		}
		catch(Exception e)
		{
			DeleteAllEvents();
			syvelin.Console.WriteLine(e);
		}
	}

    /**
     * Try to add a new event in timer.
     * @param hour The hour of the new event.
     * @param minutes The minutes of the new event.
     * @param seconds The seconds of the new event.
     * @param daysMask The days mask of the new event.
     * @param value The const value to send for the new event.
     * @return The instance of the new event.
     */
	public Event AddEvent(byte hour, byte minutes, byte seconds, byte daysMask, string value)
	{
		Event newEvent = new Event(hour, minutes, seconds, daysMask, value);
		
		string key = newEvent.hour.ToString("D2") + newEvent.minutes.ToString("D2") + newEvent.seconds.ToString("D2") + newEvent.daysMask.ToString("X2");
		if(!m_events.ContainsKey(key))
		{
			m_events.Add(key, new List<Event>());
		}
		m_events[key].Add(newEvent);
		
		return newEvent;
	}

    /**
     * Get a specific event according to the params.
     * @param hour The hour of the new event.
     * @param minutes The minutes of the new event.
     * @param seconds The seconds of the new event.
     * @param daysMask The days mask of the new event.
     * @return The list of events having the specific parameters.
     */
	public List<Event> GetEvent(byte hour, byte minutes, byte seconds, byte daysMask)
	{
		List<Event> listEvents = new List<Event>();
		
		string key = hour.ToString("D2") + minutes.ToString("D2") + seconds.ToString("D2") + daysMask.ToString("X2");
		if(m_events.ContainsKey(key))
		{
			List<Event> events = m_events[key];
			for(int i = 0; i < events.Count; i++)
			{
				listEvents.Add(events[i]);
			}
		}
		
		return listEvents;
	}

    /**
     * Removes the specific events according to params.
     * @param hour The hour of the new event.
     * @param minutes The minutes of the new event.
     * @param seconds The seconds of the new event.
     * @param daysMask The days mask of the new event.
     */
	public void RemoveEvent(byte hour, byte minutes, byte seconds, byte daysMask)
	{
		string key = hour.ToString("D2") + minutes.ToString("D2") + seconds.ToString("D2") + daysMask.ToString("X2");
		if(m_events.ContainsKey(key))
		{
			List<Event> events = m_events[key];
			events.Clear();
			m_events.Remove(key);
		}
	}

    /**
     * Removes the specific event.
     * @param oEvent The event to remove.
     */
	public void RemoveEvent(Event oEvent)
	{
		string key = oEvent.hour.ToString("D2") + oEvent.minutes.ToString("D2") + oEvent.seconds.ToString("D2") + oEvent.daysMask.ToString("X2");
		if(m_events.ContainsKey(key))
		{
			List<Event> events = m_events[key];
			events.Remove(oEvent);
			if(events.Count == 0)
			{
				m_events.Remove(key);
			}
		}
	}

    /**
     * Deletes all events in collection.
     */
	public void DeleteAllEvents()
	{
		foreach (KeyValuePair<string, List<Event>> events in m_events)
        {
			events.Value.Clear();
        }
		m_events.Clear();
	}

    /**
     * Gets the events by days mask.
     * @param daysMask The days mask of event to find.
     * @return The list of events having specific parameters.
     */
	public List<Event> GetEventsByDaysMask(byte daysMask)
	{
		List<Event> listEvents = new List<Event>();
		foreach (KeyValuePair<string, List<Event>> events in m_events)
        {
			List<Event> eventList = events.Value;
			for(int i = 0; i < eventList.Count; i++)
			{
				Event oEvent = eventList[i];
				if((oEvent.daysMask & daysMask) == daysMask)
				{
					listEvents.Add(oEvent);
				}
			}
        }
		return listEvents;
	}

    /**
     * Convert timer to json format.
     * @return The timer json formatted.
     */
	public override string ToString()
	{
		string json = "{\"tid\":\"" + m_tid + "\",\"name\":\"" + m_name + "\",\"enable\":\"" + (m_bEnable ? 1 : 0) + "\",\"pid\":\"" + m_pid + "\",\"events\":[";
		
		
		int iIndex = 0;
		foreach (KeyValuePair<string, List<Event>> events in m_events)
        {
			List<Event> eventList = events.Value;
			
			iIndex++;
			if(iIndex == m_events.Count)
			{
				int iIndexEvent = eventList.Count - 1;
				for(int i = 0; i < eventList.Count; i++)
				{
					Event oEvent = eventList[i];
					if(i == iIndexEvent)
					{
						json += oEvent;
					}
					else
					{
						json += oEvent + ",";
					}
				}
			}
			else
			{
				for(int i = 0; i < eventList.Count; i++)
				{
					Event oEvent = eventList[i];
					json += oEvent + ",";
				}
			}
        }
		
		json += "]}";
		return json;
	}
	
	uint m_tid = 0;
	uint m_pid = 0;
	string m_name = string.Empty;
	bool m_bEnable = true;
	SortedDictionary<string, List<Event>> m_events = new SortedDictionary<string, List<Event>>();
}
