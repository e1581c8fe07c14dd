using UnityEngine;

//
//  Scene component of the tab: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dTabPro : MonoBehaviour
{
	private syvelinGui3dTabProController _controller = new syvelinGui3dTabProController();

	public syvelinIGui3dTabProController syvelinController { get { return _controller; } }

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
