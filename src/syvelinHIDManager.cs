/*
 * On a touch device the pointer is read from the first touch; otherwise the left mouse button
 * stands in for a single touch. The mouse delta is computed once per frame and cached in static
 * fields, so every read in the same frame returns the same value, and the very first read returns
 * zero.
 */
using UnityEngine;

/// <summary>
/// Pointer of the device: the first touch on a touch screen, else the mouse
/// </summary>
public static class syvelinHIDManager
{
	private static int		m_frame = -1;
	private static Vector2	m_last;
	private static Vector2	m_delta;

	public static int touchCount
	{
		get
		{
			if (syvelin.Unity.syvelinSystem.isTouch)
				return Input.touchCount;
			return Input.GetMouseButton(0) ? 1 : 0;
		}
	}

	public static Vector2 position
	{
		get
		{
			if (syvelin.Unity.syvelinSystem.isTouch && Input.touchCount > 0)
				return Input.GetTouch(0).position;
			return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		}
	}

	public static Vector2 deltaPosition
	{
		get
		{
			if (syvelin.Unity.syvelinSystem.isTouch && Input.touchCount > 0)
				return Input.GetTouch(0).deltaPosition;
			// The delta is taken from the previous read, not the previous frame, so after frames
			// without a read it spans all of them.
			if (m_frame != Time.frameCount)
			{
				Vector2 _position = position;
				m_delta = m_frame < 0 ? Vector2.zero : _position - m_last;
				m_last = _position;
				m_frame = Time.frameCount;
			}
			return m_delta;
		}
	}
}
