using UnityEngine;

//
//  Scene component of the year calendar: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dYearCalendarPro : MonoBehaviour
{
	private syvelinGui3dYearCalendarProController _controller = new syvelinGui3dYearCalendarProController();

	public syvelinIGui3dYearCalendarProController syvelinController { get { return _controller; } }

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
