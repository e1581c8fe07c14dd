using UnityEngine;

//
//  Scene component of the numeric pad: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dNumericPadPro : MonoBehaviour
{
	private syvelinGui3dNumericPadProController _controller = new syvelinGui3dNumericPadProController();

	public syvelinIGui3dNumericPadProController syvelinController { get { return _controller; } }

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
