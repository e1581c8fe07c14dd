using UnityEngine;

//
//  Scene component of the scroll bar: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dScrollBarPro : MonoBehaviour
{
	private syvelinGui3dScrollBarProController _controller = new syvelinGui3dScrollBarProController();

	public syvelinIGui3dScrollBarProController syvelinController { get { return _controller; } }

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
