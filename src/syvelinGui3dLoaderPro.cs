using UnityEngine;

//
//  Scene component of the loader: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dLoaderPro : MonoBehaviour
{
	private syvelinGui3dLoaderProController _controller = new syvelinGui3dLoaderProController();

	public syvelinIGui3dLoaderProController syvelinController { get { return _controller; } }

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
