using UnityEngine;

//
//  Scene component of the button: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dButtonPro : MonoBehaviour
{
	private syvelinGui3dButtonProController _controller = new syvelinGui3dButtonProController();

	public syvelinIGui3dButtonProController syvelinController { get { return _controller; } }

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
