using UnityEngine;

//
//  Scene component of the Eve preset button: creates its controller, starts it from Awake and forwards OnDestroy
//
public class syvelinGui3dEveButtonPresetPro : MonoBehaviour
{
	private syvelinGui3dEveButtonPresetProController _controller = new syvelinGui3dEveButtonPresetProController();

	public syvelinIGui3dEveButtonPresetProController syvelinController { get { return _controller; } }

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
