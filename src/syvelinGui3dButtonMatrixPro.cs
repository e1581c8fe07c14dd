using UnityEngine;

//
//  Scene component of the button matrix: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dButtonMatrixPro : MonoBehaviour
{
	private syvelinGui3dButtonMatrixProController _controller = new syvelinGui3dButtonMatrixProController();

	public syvelinIGui3dButtonMatrixProController syvelinController { get { return _controller; } }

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
