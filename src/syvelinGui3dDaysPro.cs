using UnityEngine;

//
//  Scene component of the days: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dDaysPro : MonoBehaviour
{
	private syvelinGui3dDaysProController _controller = new syvelinGui3dDaysProController();

	public syvelinIGui3dDaysProController syvelinController { get { return _controller; } }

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
