using UnityEngine;

//
//  Scene component of the year timer calendar: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dYearTimerCalendarPro : MonoBehaviour
{
	private syvelinGui3dYearTimerCalendarProController _controller = new syvelinGui3dYearTimerCalendarProController();

	public syvelinIGui3dYearTimerCalendarProController syvelinController { get { return _controller; } }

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
