using UnityEngine;

//
//  Scene component of the older list: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dList : MonoBehaviour
{
	private syvelinGui3dListController _controller = new syvelinGui3dListController();

	public syvelinGui3dListController syvelinController { get { return _controller; } }

	public syvelinIGui3dListController syvelinIGui3dListController { get { return _controller; } }

	public syvelinIGui3dItem syvelinIGui3dItem { get { return _controller.item; } }

	void Awake()
	{
		useGUILayout = false;
		_controller.onAwake(gameObject);
	}

	void OnDestroy()
	{
		_controller.onDestroy();
	}
}
