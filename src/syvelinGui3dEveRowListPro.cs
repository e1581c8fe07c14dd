/*
 * Hosts a row list controller on a GameObject, forwarding Unity's Awake and OnDestroy to its
 * onAwake and onDestroy.
 */
using UnityEngine;

public class syvelinGui3dEveRowListPro : MonoBehaviour {
	private syvelinGui3dEveRowListProController _controller=new syvelinGui3dEveRowListProController();

	// interface inheritance
	public syvelinIGui3dEveRowListProController syvelinController {
		get {
        	return _controller;
		}
	}
	
	
	void Awake() {
		useGUILayout=false;
		_controller.onAwake(this);
	}
	
	void OnDestroy() {
		_controller.onDestroy();	
	}
}
