using UnityEngine;

//
//  Scene component of the bar graph: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dBarGraph : MonoBehaviour
{
	private syvelinGui3dBarGraphController _controller = new syvelinGui3dBarGraphController();

	public syvelinIGui3dBarGraphController syvelinController { get { return _controller; } }

	void Awake()
	{
		useGUILayout = false;
		_controller.onAwake(gameObject);
	}

	void OnDestroy()
	{
		_controller.onDestroy();
	}
}
