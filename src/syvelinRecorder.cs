using System;
using System.Collections.Generic;

/**
 * \brief syvelinRecorder class is a helper to record a requests.
 */
public class syvelinRecorder : syvelinIRecorder
{
	public syvelinRecorder()
	{
	}
	
	/**
	* Recording has started
	* @return Return true if recording has started : false otherwise.
	*/
	public bool isRecording
	{
		get
		{
			return m_isRecording;
		}
	}
	
	/**
	* Get request id.
	* @return Return the request id.
	*/
	public uint pid
	{
		get
		{
			return m_pid;
		}
	}
	
	/**
	* Start recording.
	* @param pid request id to record.
	*/
	public void Start(uint pid)
	{
		Stop();
		m_records.Clear();
		m_pid = pid;
		m_isRecording = true;
		m_time = System.DateTime.Now;
	}
	
	/**
	* Stop recording.
	*/
	public void Stop()
	{
		m_pid = 0x0;
		m_isRecording = false;
	}
	
	/**
	* Add ID and value in recorded list.
	* @param uid value's id.
	* @param strValue value according to uid.
	*/
	public void Add(uint uid, string strValue)
	{
		if(m_isRecording)
		{
			bool bShouldAppend = true;
			if(m_records.Count > 0)
			{
				if(uid.ToString() == m_records[m_records.Count - 3])
				{
					m_records[m_records.Count - 2] = strValue;
					bShouldAppend = false;
				}
			}
			if(bShouldAppend)
			{
				m_records.Add(uid.ToString());
				m_records.Add(strValue);
				m_records.Add(((uint)(System.DateTime.Now - m_time).TotalMilliseconds).ToString());
			}
			m_time = System.DateTime.Now;
		}
	}
	
	public string ToLogicString()
	{
		string json = "{\"records\":[";
		for(int i = 0; i < m_records.Count; i += 3)
		{
			json += "{\"pid\":\"" + m_records[i] + "\",\"value\":\"" + m_records[i + 1] + "\",\"ms_duration\":\"" + m_records[i + 2] + "\"}";
			if(i < m_records.Count - 3)
			{
				json += ",";
			}
		}

		return json + "]}";
	}
	
	public void Clear()
	{
		m_records.Clear();
	}
	
	/**
	* Convert recorded list to Json style.
	* @return Return the recorded list in Json format.
	*/
	public override string ToString()
	{
		string json = "{\"pid\":\"" + m_pid + "\",\"records\":[";
		for(int i = 0; i < m_records.Count; i += 3)
		{
			json += "{\"pid\":\"" + m_records[i] + "\",\"value\":\"" + m_records[i + 1] + "\",\"ms_duration\":\"" + m_records[i + 2] + "\"}";
			if(i < m_records.Count - 3)
			{
				json += ",";
			}
		}
		return json + "]}";
	}
	
	bool m_isRecording = false;
	uint m_pid = 0x0;
	DateTime m_time = System.DateTime.Now;
	List<string> m_records = new List<string>();
}
