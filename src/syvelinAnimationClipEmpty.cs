using UnityEngine;

//
//  Scene component of the empty animation clip: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinAnimationClipEmpty : MonoBehaviour
{
	private syvelinAnimationClipEmptyController _controller = new syvelinAnimationClipEmptyController();

	public syvelinIAnimationClip syvelinAnimationClip { get { return _controller; } }

	void Awake()
	{
		useGUILayout = false;
		_controller.onAwake(this);
	}

	void OnDestroy()
	{
		_controller.onDestroy();
	}
}
