/*
 * Position animator that adds Vector3 start and end values to the base animator.
 */
using UnityEngine;

public interface syvelinIAnimatorPosition : syvelinIAnimatorBase
{
	//
	// base
	//
    new syvelinIAnimatorPosition		syvelinIAnimatorPosition
	{
		get;
	}

	Vector3			start
	{
		get; set;
	}

	Vector3			end
	{
		get; set;
	}
};
