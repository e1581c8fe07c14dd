using UnityEngine;

//
//  Scene component of the list: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dListPro : MonoBehaviour
{
	private syvelinGui3dListProController _controller = new syvelinGui3dListProController();

	public syvelinIGui3dListProController syvelinController { get { return _controller; } }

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
