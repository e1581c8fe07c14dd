using UnityEngine;

//
//  Scene component of the editable text: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dTextPro : MonoBehaviour
{
	private syvelinGui3dTextProController _controller = new syvelinGui3dTextProController();

	public syvelinIGui3dTextProController syvelinController { get { return _controller; } }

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
