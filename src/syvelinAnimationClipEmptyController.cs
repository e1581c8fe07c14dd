using System.Collections;
using UnityEngine;

//
//  Animation clip that moves nothing itself: from Start (after its delay) it runs delta from 0 to 1
//  in duration seconds and hands the eased delta to onStartCallback, each frame to onUpdateCallback
//  and at the end to onEndCallback; start and end are kept for the callbacks
//
public class syvelinAnimationClipEmptyController : syvelinIAnimationClip
{
	private MonoBehaviour					m_behaviour;
	private IEnumerator						m_coroutine;
	private bool							m_isRunning;
	private object							m_userData;
	private syvelinAnimatorEase.EType		m_easeType = syvelinAnimatorEase.EType.OutLinear;
	private float							m_duration = 1f;
	private float							m_delta;
	private object							m_start;
	private object							m_end;

	private syvelinOnAnimationClipCallback	m_onStartCallback;
	private syvelinOnAnimationClipCallback	m_onUpdateCallback;
	private syvelinOnAnimationClipCallback	m_onEndCallback;

	/// <summary>
	/// True from Start to the end or Stop
	/// </summary>
	public bool isRunning { get { return m_isRunning; } }
	/// <summary>
	/// Game object carrying the clip
	/// </summary>
	public GameObject gameObject { get { return m_behaviour.gameObject; } }
	/// <summary>
	/// Data of the caller
	/// </summary>
	public object userData { get { return m_userData; } set { m_userData = value; } }
	/// <summary>
	/// Easing of the delta handed to the callbacks
	/// </summary>
	public syvelinAnimatorEase.EType easeType { get { return m_easeType; } set { m_easeType = value; } }
	/// <summary>
	/// Seconds from start to end
	/// </summary>
	public float duration { get { return m_duration; } set { m_duration = value; } }
	/// <summary>
	/// Linear progress, 0..1
	/// </summary>
	public float delta { get { return m_delta; } set { m_delta = value; } }
	/// <summary>
	/// Start value for the callbacks
	/// </summary>
	public object start { get { return m_start; } set { m_start = value; } }
	/// <summary>
	/// End value for the callbacks
	/// </summary>
	public object end { get { return m_end; } set { m_end = value; } }

	public syvelinOnAnimationClipCallback onStartCallback { get { return m_onStartCallback; } set { m_onStartCallback = value; } }
	public syvelinOnAnimationClipCallback onUpdateCallback { get { return m_onUpdateCallback; } set { m_onUpdateCallback = value; } }
	public syvelinOnAnimationClipCallback onEndCallback { get { return m_onEndCallback; } set { m_onEndCallback = value; } }

	public void onAwake(MonoBehaviour behaviour)
	{
		m_behaviour = behaviour;
	}

	public void onDestroy()
	{
		Stop();
	}

	/// <summary>
	/// Runs the clip from its beginning after delay seconds
	/// </summary>
	public void Start(float delay = 0.0f)
	{
		Stop();
		m_isRunning = true;
		m_coroutine = co_run(delay);
		m_behaviour.StartCoroutine(m_coroutine);
	}

	/// <summary>
	/// Stops the clip where it is, without onEndCallback
	/// </summary>
	public void Stop()
	{
		if (m_coroutine != null)
		{
			m_behaviour.StopCoroutine(m_coroutine);
		}
		m_coroutine = null;
		m_isRunning = false;
	}

	/// <summary>
	/// Removes the clip from its game object
	/// </summary>
	public void Destroy()
	{
		Stop();
		GameObject.Destroy(m_behaviour);
	}

	private float ease()
	{
		return m_easeType == syvelinAnimatorEase.EType.OutExpo ? syvelinAnimatorEase.OutExpo(0f, 1f, m_delta) : Mathf.Clamp01(m_delta);
	}

	private IEnumerator co_run(float delay)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		m_delta = 0f;
		if (m_onStartCallback != null) m_onStartCallback(this, ease());
		while (m_delta < 1f)
		{
			yield return null;
			m_delta = m_duration > 0f ? Mathf.Min(1f, m_delta + Time.deltaTime / m_duration) : 1f;
			if (m_onUpdateCallback != null) m_onUpdateCallback(this, ease());
		}
		m_coroutine = null;
		m_isRunning = false;
		if (m_onEndCallback != null) m_onEndCallback(this, ease());
	}
}
