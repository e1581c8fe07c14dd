/*
 * Base animator contract for a Transform. Callers set the ease type and duration, then call Start,
 * Stop and Update. delta is read-only, and start, update and end callbacks can be set.
 */
using UnityEngine;

public interface syvelinIAnimatorBase
{
	//
	// base
	//
    syvelinIAnimatorPosition			syvelinIAnimatorPosition
	{
		get;
	}

	syvelinOnAnimatorStart				onStartCallback
	{
		get;
		set;
	}

	syvelinOnAnimatorUpdate				onUpdateCallback
	{
		get;
		set;
	}

	syvelinOnAnimatorEnd				onEndCallback
	{
		get;
		set;
	}
	
    syvelinAnimatorEase.EType			easeType
	{
		get; set;
	}

	Transform		transform
	{
		get; set;
	}

	float			duration
	{
		get; set;
	}

	float			delta
	{
		get;
	}

	void			Start();
	
	void			Stop();
	
	void			Update();
};
