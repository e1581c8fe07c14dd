/*
 * Main menu of the Eve app: a transparent button carrying a vertical, scrollable list of the main
 * bar icons. It fills the view beside the one-row column on the left that holds the back and
 * logout buttons. Hide takes it out of sight while a tab or row list is shown, Show brings it back
 * and forgets the last clicked icon, so the same icon opens its list again. lastIconClicked
 * marks the icon with that iconID as selected and the others as not.
 */
using System;
using UnityEngine;
using syvelin.Unity.Gui;

public class syvelinGui3dEveMainListProController : syvelinIGui3dBaseController, syvelinIGui3dEveMainListProController
{
	private syvelinGui3dButtonProController _base = new syvelinGui3dButtonProController();
	private syvelinIGui3dListProController _list;
	private Int32 _lastIconClicked = -1;
	
	//read only
	public syvelinIGui3dItem item { get { return _base.item; } }
	public syvelinIGui3dMeshText text { get { return _base.text; } }
	public float zHeight { get { return _base.zHeight; } }
	public Int32 ChildCount { get { return _list.children.Count; } }
	
	public Int32 lastIconClicked {
		get { return _lastIconClicked; }
		set
		{
			_lastIconClicked = value;
			foreach( syvelinIGui3dBaseController controller in _list.children )
			{
				syvelinIGui3dEveIconProController icon = controller as syvelinIGui3dEveIconProController;
				if ( icon != null )
					icon.setIconState ( icon.iconID == value );
			}
		}
	}
	
	public void Update()
	{
		_base.Update();
		update_presentation();
	}
	
	public void onAwake(MonoBehaviour behaviour)
	{
		_base.onAwake(behaviour);
		_base.item.onScreenChangedCallback += onScreenChanged;
		_base.item.onLayerChangedCallback += onLayerChanged;
		_base.item.onSizeChangedCallback += onSizeChanged;
		_base.item.onTransparencyCallback += onTransparencyChanged;
		_base.onGfxStateCallback += (sender, eState) =>
		{}; 
		
		_base.item.mesh.texture = null;
		_base.item.mesh.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		_base.text.text = String.Empty;
		
		_list = Gui.System.CreateList();
		_list.item.transform.parent = _base.item.transform;
		_list.item.transform.localPosition = new Vector3(0, 0, -0.001f);
		_list.horizontal = false;
		_list.item.mesh.texture = null;
		_list.item.mesh.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		_list.outline = false;
		_list.item.name = "list";
	}
	
	public void onDestroy()
	{
		_base.onDestroy();
	}
	
	private void onScreenChanged(float w, float h)
	{
		update_presentation();
	}
	private void onLayerChanged(GameObject oObj, Int32 previousLayer)
	{
		_list.item.layer = oObj.layer;
	}
	private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
	{
		update_presentation();
	}
	private void onTransparencyChanged(float transparency)
	{
		_list.item.transparency = _base.item.transparency = transparency;
	}
	
	private void update_presentation()
	{
		_base.item.size = new Vector3(Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0), Gui.System.mainCamera.worldViewDelta.y);
		_base.item.transform.localPosition = new Vector3(Gui.System.mainCamera.worldViewMin.x + msUtility.CalculateHeightRow(0), Gui.System.mainCamera.worldViewMax.y, _base.item.transform.localPosition.z);
		_list.item.size = _base.item.size;
		
		foreach( syvelinIGui3dBaseController controller in _list.children )
			controller.item.size = new Vector3 ( _base.item.size.x, controller.item.size.y, controller.item.size.z );
		
		_list.Update();
	}
	
	public void Show()
	{
		_base.item.isActive = true;
		lastIconClicked = -1;
	}
	
	public void Hide()
	{
		_base.item.isActive = false;
	}
	
	public void AddItem(syvelinIGui3dBaseController item)
	{
		_list.AddItem ( item );
	}
	
	public void RemoveAllItems(bool destroy = true)
	{
		_list.RemoveAllItems ( destroy );
	}
}
