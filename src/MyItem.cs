/*
 * Unity component that owns a MyItemController and forwards its Awake and OnDestroy to that
 * controller.
 */
using UnityEngine;

public class MyItem : MonoBehaviour
{
	MyItemController	_controller		= new MyItemController();
	
	public IMyItemController syvelinController
	{
		get
		{
			return	_controller;
		}
	}
	
	void Awake()
	{
		useGUILayout	= false;
		
		_controller.onAwake(this);
	}
	void OnDestroy()
	{
		_controller.onDestroy();
	}
}
