using UnityEngine;

//
//  Scene component of the slider: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dSlider : MonoBehaviour
{
	private syvelinGui3dSliderController _controller = new syvelinGui3dSliderController();

	public syvelinIGui3dSliderController syvelinController { get { return _controller; } }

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
