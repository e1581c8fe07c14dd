using UnityEngine;

//
//  Scene component of the colour picker: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dColorPro : MonoBehaviour
{
	private syvelinGui3dColorProController _controller = new syvelinGui3dColorProController();

	public syvelinIGui3dColorProController syvelinController { get { return _controller; } }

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
