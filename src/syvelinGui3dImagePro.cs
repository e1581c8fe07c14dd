using UnityEngine;

//
//  Scene component of the image: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dImagePro : MonoBehaviour
{
	private syvelinGui3dImageProController _controller = new syvelinGui3dImageProController();

	public syvelinIGui3dImageProController syvelinController { get { return _controller; } }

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
