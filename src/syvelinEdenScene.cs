using UnityEngine;

//
//  Scene component of the Eden scene: creates its controller, starts it from Awake and Start, updates it each frame
//
public class syvelinEdenScene : MonoBehaviour
{
	private syvelinEdenSceneController _controller = new syvelinEdenSceneController();

	public syvelinIEdenSceneController syvelinController { get { return _controller; } }

	void Awake()
	{
		useGUILayout = false;
		_controller.onAwake();
	}

	void Start()
	{
		_controller.onStart();
	}

	void Update()
	{
		_controller.Update();
	}

	void OnDestroy()
	{
		_controller.onDestroy();
	}

	void OnApplicationPause(bool bPause)
	{
		_controller.plant.Pause(bPause);
	}
}
