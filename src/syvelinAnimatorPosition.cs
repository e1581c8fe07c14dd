/*
 * Moves a transform from start to end along an ease curve. An enumerator drives the motion, and
 * the owner advances it one step per Update call rather than running it as a Unity coroutine.
 * Start runs the first step at once and fires the start callback. Each later step fires the update
 * callback, and the end callback fires once the enumerator finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class syvelinAnimatorPosition : syvelinIAnimatorBase, syvelinIAnimatorPosition
{
    private syvelinAnimatorEase.EType m_eType;
    private Transform m_transform;
    private float m_delta;

    private float m_duration = 1.0f;

    private Vector3 _start = Vector3.zero;

    private Vector3 _end = Vector3.zero;
 
    private IEnumerator m_coroutine;

    private syvelinOnAnimatorStart _onStartCallback;
    private syvelinOnAnimatorUpdate _onUpdateCallback;
    private syvelinOnAnimatorEnd _onEndCallback;

    public syvelinOnAnimatorStart onStartCallback { get { return _onStartCallback; } set { _onStartCallback = value; } }
    public syvelinOnAnimatorUpdate onUpdateCallback { get { return _onUpdateCallback; } set { _onUpdateCallback = value; } }
    public syvelinOnAnimatorEnd onEndCallback { get { return _onEndCallback; } set { _onEndCallback = value; } }
    public syvelinAnimatorEase.EType easeType { get { return m_eType; } set { m_eType = value; } }

    public Transform transform { get { return m_transform; } set { m_transform = value; } }

    public float duration { get { return m_duration; } set { m_duration = value; } }

    public float delta { get { return m_delta; } }


    /// <summary>
    /// transform, start, end and duration must be set before this call, since the first step moves
    /// the transform immediately.
    /// </summary>
    public void Start()
    {
        m_delta = 0.0f;
        m_coroutine = co_update();
        m_coroutine.MoveNext();
        if (_onStartCallback != null) _onStartCallback(this);
    }

    /// <summary>
    /// Drops the enumerator without calling the end callback.
    /// </summary>
    public void Stop()
    {
        m_coroutine = null;
    }


    public void Update()
    {
        if (m_coroutine != null)
        {
            bool ended = !m_coroutine.MoveNext();
            if (ended)
            {
                if (_onEndCallback != null) _onEndCallback(this);
                m_coroutine = null;
            }
        }
    }

    // @see syvelinIAnimatorPosition
    public syvelinIAnimatorPosition syvelinIAnimatorPosition { get { return this; } }

    public Vector3 start { get { return _start; } set { _start = value; } }

    public Vector3 end { get { return _end; } set { _end = value; } }


    /// <summary>
    /// Only ExpoOut has steps. Any other ease type finishes at once, so the next Update fires the
    /// end callback without moving anything.
    /// </summary>
    private IEnumerator co_update()
    {
        switch (m_eType)
        {
            case syvelinAnimatorEase.EType.ExpoOut:
                this.m_delta = 0;
                while (m_delta <= 1.0)
                {
                    // With duration 1 at 60 fps, delta grows by about 0.0167 per step.
                    m_delta += Time.deltaTime / m_duration;
                    m_transform.position = Vector3.Lerp(_start, _end, syvelinAnimatorEase.OutExpo(0, 1, m_delta));
                    if (_onUpdateCallback != null) _onUpdateCallback(this);
                    yield return null;
                }
                break;
        }

    }


}
