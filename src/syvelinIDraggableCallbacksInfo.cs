/*
 * Read-only drag data: previous and current position, offset, delta from origin and a computed
 * delta.
 */
using UnityEngine;

public interface syvelinIDraggableCallbacksInfo
{
	Vector3				prevPosition
	{
		get;
	}

	Vector3				position
	{
		get;
	}

	Vector3				offset
	{
		get;
	}

	Vector3				deltaFromOrigin
	{
		get;
	}

	Vector3				GetDeltaPosition();
};
