using UnityEngine;

//
//  Scene component of the timer: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dTimerPro : MonoBehaviour
{
	private syvelinGui3dTimerProController _controller = new syvelinGui3dTimerProController();

	public syvelinIGui3dTimerProController syvelinController { get { return _controller; } }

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
