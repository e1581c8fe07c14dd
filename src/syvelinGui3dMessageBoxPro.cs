using UnityEngine;

//
//  Scene component of the message box: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dMessageBoxPro : MonoBehaviour
{
	private syvelinGui3dMessageBoxProController _controller = new syvelinGui3dMessageBoxProController();

	public syvelinIGui3dMessageBoxProController syvelinController { get { return _controller; } }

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
