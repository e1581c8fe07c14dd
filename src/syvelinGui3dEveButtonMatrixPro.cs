using UnityEngine;

//
//  Scene component of the Eve button matrix: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dEveButtonMatrixPro : MonoBehaviour
{
	private syvelinGui3dEveButtonMatrixProController _controller = new syvelinGui3dEveButtonMatrixProController();

	public syvelinIGui3dEveButtonMatrixProController syvelinController { get { return _controller; } }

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
