/*
 * Unity component that owns one tab list controller, hands itself to it on Awake so the list gets
 * built, and tears it down on OnDestroy.
 */
using UnityEngine;
using syvelin.Unity.Gui;

public class syvelinGui3dEveTabListPro : MonoBehaviour
{
	private syvelinGui3dEveTabListProController _controller = new syvelinGui3dEveTabListProController();
	
	public syvelinIGui3dEveTabListProController syvelinController { get
		{
			return _controller;
		} }
	
	void Awake()
	{
		this.useGUILayout = false;
		_controller.onAwake ( this );
	}
	
	void OnDestroy()
	{
		_controller.onDestroy();
	}
}
