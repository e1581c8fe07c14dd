using UnityEngine;

//
//  Scene component of the bar (three buttons and a text): creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dBar : MonoBehaviour
{
	private syvelinGui3dBarController _controller = new syvelinGui3dBarController();

	public syvelinIGui3dBarController syvelinController { get { return _controller; } }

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
