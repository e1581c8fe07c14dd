using UnityEngine;

//
//  Scene component of the chart: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dChart : MonoBehaviour
{
	private syvelinGui3dChartController _controller = new syvelinGui3dChartController();

	public syvelinIGui3dChartController syvelinController { get { return _controller; } }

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
