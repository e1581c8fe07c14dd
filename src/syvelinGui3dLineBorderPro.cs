using UnityEngine;

//
//  Scene component of the line border: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dLineBorderPro : MonoBehaviour
{
	private syvelinGui3dLineBorderProController _controller = new syvelinGui3dLineBorderProController();

	public syvelinIGui3dLineBorderProController syvelinController { get { return _controller; } }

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
