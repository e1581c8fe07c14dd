using UnityEngine;

//
//  Scene component of the drop-down: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dDropDownPro : MonoBehaviour
{
	private syvelinGui3dDropDownProController _controller = new syvelinGui3dDropDownProController();

	public syvelinIGui3dDropDownProController syvelinController { get { return _controller; } }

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
