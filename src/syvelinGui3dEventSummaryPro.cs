using UnityEngine;

//
//  Scene component of the event summary: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dEventSummaryPro : MonoBehaviour
{
	private syvelinGui3dEventSummaryProController _controller = new syvelinGui3dEventSummaryProController();

	public syvelinIGui3dEventSummaryProController syvelinController { get { return _controller; } }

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
