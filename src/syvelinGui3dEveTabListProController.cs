/*
 * Drives a transparent button that carries a vertical, centred list. The list spans the view width
 * minus a one-row margin and slides up and down between a shown and a hidden height. onAwake
 * builds the inner list with Gui.System.CreateList, parents it under the button's item, and strips
 * its texture, colour, scrollbar and outline, so only the children show. Screen and size events
 * rerun the layout, and layer and transparency are copied to both button and list. While a 0.25
 * second slide runs, isOnAnimation stops update_presentation from moving the item.
 */
using System;
using UnityEngine;
using syvelin.Unity.Gui;

public class syvelinGui3dEveTabListProController : syvelinIGui3dBaseController, syvelinIGui3dEveTabListProController
{
	private syvelinGui3dButtonProController _base = new syvelinGui3dButtonProController();
	
	/// <summary>
	/// Starts true, so the first layout puts the item at the hidden height.
	/// </summary>
	private Boolean isHide = true;
	
	private syvelinIGui3dListProController _list;
	private float _zHeight;
	/// <summary>
	/// Set from the start of a slide until its end callback; while it is set, update_presentation
	/// only resizes the children.
	/// </summary>
	private Boolean isOnAnimation;
	
	public syvelinGui3dEveTabListProController()
	{
		
	}
	
	//read only
	public syvelinIGui3dItem item { get { return _base.item; } }
	public syvelinIGui3dMeshText text { get { return _base.text; } }
	public float zHeight { get { return _base.zHeight + _zHeight; } }
	/// <summary>
	/// Reads the inner list, which exists only after onAwake.
	/// </summary>
	public Int32 ChildCount { get { return _list.children.Count; } }
	
	//get
	public string label {
		get { return _base.text.text; }
		set { _base.text.text = value; }
	}
	
	public syvelinIGui3dListProController list {
		get { return _list; }
		// A list assigned here skips the parenting and styling that onAwake gives the one it
		// creates.
		set { _list = value; }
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
		
		// Texture cleared and colour set to fully transparent black, so the button itself is
		// invisible and only the list's rows are seen.
		_base.item.mesh.texture = null;
		_base.item.mesh.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		_base.text.text = String.Empty;
		
		_list = Gui.System.CreateList();
		_list.item.transform.parent = _base.item.transform;
		_list.horizontal = false;
		_list.item.mesh.texture = null;
		_list.item.mesh.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		_list.scrollBar.item.isActive = false;
		_list.outline = false;
		_list.item.name = "list";
		_list.centerItems = true;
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
		// The list is its own item parented under the button, so layer and transparency are set on
		// both.
		_list.item.layer = _base.item.layer = oObj.layer;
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
		if ( ! isOnAnimation )
		{
			if ( ! isHide )
			{
				// Shown: width is the view width less one row height, and height is 2; the
				// two-argument Vector3 leaves z at 0. The item sits one row in from the left, at
				// worldViewMin.y plus its height of 2.
				_base.item.size = new Vector3(Gui.System.mainCamera.worldViewDelta.x- msUtility.CalculateHeightRow(0), 2);
				_base.item.transform.localPosition = new Vector3(Gui.System.mainCamera.worldViewMin.x + msUtility.CalculateHeightRow(0), Gui.System.mainCamera.worldViewMin.y + _base.item.size.y, _base.item.transform.localPosition.z);
				_list.item.size = _base.item.size;
			}
			else
			{
				// Hidden: same size and x, but y is fixed at 5, the same value Hide and Animate
				// slide to.
				_base.item.size = new Vector3 ( Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0), 2 );
				_base.item.transform.localPosition = new Vector3(Gui.System.mainCamera.worldViewMin.x + msUtility.CalculateHeightRow(0),  5, _base.item.transform.localPosition.z );
				_list.item.size = _base.item.size;
			}
		}
		
		// Runs even during a slide: every child takes the button's width and depth and keeps its
		// own height.
		Vector3 size = _base.item.size;
		
		for( int i = 0; i < _list.children.Count; i++ )
		{
			syvelinIGui3dBaseController controller = _list.children[i];
			size.y = controller.item.size.y;
			controller.item.size = size;
		}
		
	}
	
	private void Show()
	{
		if ( isHide )
		{
			isOnAnimation = true;
			
			syvelinAnimationClipEmpty emptyAnimation = this.item.gameObject.AddComponent<syvelinAnimationClipEmpty>();
			syvelinIAnimationClip anim = emptyAnimation.syvelinAnimationClip;
			isHide = ! isHide;
			anim.duration = 0.25f;
			anim.easeType = syvelinAnimatorEase.EType.OutLinear;
			// Interpolates from the current world position to y = worldViewMax.y, keeping x and z,
			// and writes each step into the local position. The start, update and end callbacks
			// all apply that step.
			anim.start = _base.item.transform.position;
			
			anim.end = new Vector3 ( _base.item.transform.position.x, Gui.System.mainCamera.worldViewMax.y, _base.item.transform.position.z );
			anim.onStartCallback += delegate(syvelinIAnimationClip sender, float easeDelta) { item.transform.localPosition = Vector3.Lerp((Vector3)sender.start, (Vector3)sender.end, easeDelta); };
			anim.onUpdateCallback += delegate(syvelinIAnimationClip sender, float easeDelta) { item.transform.localPosition = Vector3.Lerp((Vector3)sender.start, (Vector3)sender.end, easeDelta); };
			anim.onEndCallback += delegate(syvelinIAnimationClip sender, float easeDelta) { item.transform.localPosition = Vector3.Lerp((Vector3)sender.start, (Vector3)sender.end, easeDelta); isOnAnimation = false; };
			anim.Start();
		}
	}
	
	public void Hide()
	{
		if ( ! isHide )
		{
			isOnAnimation = true;
			
			syvelinAnimationClipEmpty emptyAnimation = this.item.gameObject.AddComponent<syvelinAnimationClipEmpty>();
			syvelinIAnimationClip anim = emptyAnimation.syvelinAnimationClip;
			isHide = ! isHide;
			anim.duration = 0.25f;
			anim.easeType = syvelinAnimatorEase.EType.OutLinear;
			anim.start = _base.item.transform.position;
			// Hide flips isHide before its slide, whereas Animate flips it only at the end.
			anim.end = new Vector3 ( _base.item.transform.position.x, 5, _base.item.transform.position.z );
			anim.onStartCallback += delegate(syvelinIAnimationClip sender, float easeDelta) { item.transform.localPosition = Vector3.Lerp((Vector3)sender.start, (Vector3)sender.end, easeDelta); };
			anim.onUpdateCallback += delegate(syvelinIAnimationClip sender, float easeDelta) { item.transform.localPosition = Vector3.Lerp((Vector3)sender.start, (Vector3)sender.end, easeDelta); };
			anim.onEndCallback += delegate(syvelinIAnimationClip sender, float easeDelta) { item.transform.localPosition = Vector3.Lerp((Vector3)sender.start, (Vector3)sender.end, easeDelta); isOnAnimation = false; };
			anim.Start();
		}
	}
	
	public void Animate(Boolean show)
	{
		if ( ! show )
		{
			if ( ! isHide )
			{
				isOnAnimation = true;
				
				syvelinAnimationClipEmpty emptyAnimation = this.item.gameObject.AddComponent<syvelinAnimationClipEmpty>();
				syvelinIAnimationClip anim = emptyAnimation.syvelinAnimationClip;
				anim.duration = 0.25f;
				anim.easeType = syvelinAnimatorEase.EType.OutLinear;
				anim.start = _base.item.transform.position;
				
				anim.end = new Vector3 ( _base.item.transform.position.x, 5, _base.item.transform.position.z );
				anim.onStartCallback += delegate(syvelinIAnimationClip sender, float easeDelta) { item.transform.localPosition = Vector3.Lerp((Vector3)sender.start, (Vector3)sender.end, easeDelta); };
				anim.onUpdateCallback += delegate(syvelinIAnimationClip sender, float easeDelta) { item.transform.localPosition = Vector3.Lerp((Vector3)sender.start, (Vector3)sender.end, easeDelta); };
				// When the slide-out ends, isHide becomes true and Show starts the slide back in.
				// Show sets isOnAnimation again, so the layout stays paused through both legs.
				anim.onEndCallback += delegate(syvelinIAnimationClip sender, float easeDelta) { item.transform.localPosition = Vector3.Lerp((Vector3)sender.start, (Vector3)sender.end, easeDelta); isHide = ! isHide; Show(); };
				anim.Start();
			}
		}
		else
		{
			Show();
		}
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
