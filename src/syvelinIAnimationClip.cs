/*
 * Contract for an animation clip on a GameObject. Callers set the ease, duration and untyped start
 * and end values, then Start it with an optional delay, or Stop or Destroy it. Start, update and
 * end callbacks can be set.
 */
using UnityEngine;

public interface syvelinIAnimationClip
{
	//
	// base
	//

	bool isRunning
	{
		get;
	}
	
	GameObject gameObject
	{
		get;
	}

	object userData
	{
		get; set;
	}



	//
	// animator
	//
    syvelinAnimatorEase.EType	easeType
	{
		get;set;
	}
	
	float duration
	{
		get; set;
	}
	
	float delta
	{
		get;set;
	}
	
	object start
	{
		get; set;
	}

	object end
	{
		get; set;
	}

	//
	// controller
	//

	void Start(float delay=0.0f);

    void Stop();

    void Destroy();


	syvelinOnAnimationClipCallback onStartCallback
	{
		get; set;
	}

	syvelinOnAnimationClipCallback onUpdateCallback
	{
		get; set;
	}

	syvelinOnAnimationClipCallback onEndCallback
	{
		get; set;
	}
};
