using UnityEngine;

//
//  Scene component of the slider: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dSliderPro : MonoBehaviour
{
	private syvelinGui3dSliderProController _controller = new syvelinGui3dSliderProController();

	public syvelinIGui3dSliderProController syvelinController { get { return _controller; } }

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
