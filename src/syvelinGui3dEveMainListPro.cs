/*
 * Scene component that owns a main-list controller, starts it in Awake with GUI layout off and
 * forwards OnDestroy to it.
 */
using UnityEngine;

public class syvelinGui3dEveMainListPro : MonoBehaviour
{
	private syvelinGui3dEveMainListProController _controller = new syvelinGui3dEveMainListProController();
	
	public syvelinIGui3dEveMainListProController syvelinController { get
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
