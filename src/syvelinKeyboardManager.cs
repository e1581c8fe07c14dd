using UnityEngine;

/// <summary>
/// SYVELIN keyboard manager (CORE)
///   It will manages keyboard event synchronously. 
/// </summary>
public class syvelinKeyboardManager : MonoBehaviour
{
    syvelinKeyboardManagerController _controller = new syvelinKeyboardManagerController();
	public syvelinIKeyboardManagerController syvelinController
	{
		get{ return _controller; }
	}	

    void Awake()
    {
        useGUILayout = false;
        _controller.onAwake(this);
    }
    
    void Update()
    {
        _controller.onUpdate();
    }
}
