using UnityEngine;

//
//  Scene component of the resize handle: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dResizePro : MonoBehaviour
{
	private syvelinGui3dResizeProController _controller = new syvelinGui3dResizeProController();

	public syvelinIGui3dResizeProController syvelinController { get { return _controller; } }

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
