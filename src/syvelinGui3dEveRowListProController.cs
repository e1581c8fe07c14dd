/*
 * Lays out a list panel across the view, leaving a one-row margin on the left, and slides it
 * sideways between that spot and the right edge of the camera view. It wraps a
 * syvelinGui3dEveListProController and passes list, icon, title and label through to it. It
 * listens to its item's screen, size, layer and transparency events, so the layout is redone
 * whenever the view changes. Show, Hide and Animate move the item's local x over 0.25 seconds,
 * flip isHide and raise onEndAnimation or onEndHide on the way.
 */
using System;
using syvelin.Unity.Gui;
using UnityEngine;


public class syvelinGui3dEveRowListProController : syvelinIGui3dBaseController, syvelinIGui3dEveRowListProController
{
    private MonoBehaviour _behaviour;
	private syvelinGui3dEveListProController _base = new syvelinGui3dEveListProController();
	/// <summary>
	/// Starts true, so until Show runs the panel's left edge sits on the right border of the view,
	/// out of sight.
	/// </summary>
	private Boolean isHide = true;
	
	private syvelinGui3dEveRowListEndAnimationProEvent _onEndAnimation;
	private syvelinGui3dEveRowListEndAnimationProEvent _onEndHide;
	private float _zHeight;
	
	public syvelinGui3dEveRowListProController()
	{
		
	}
	
	//get
	public syvelinIGui3dListProController list { get { return _base.list; } set { _base.list = value; } }
	public syvelinGui3dMesh icon { get { return _base.icon; } set { _base.icon = value; } }
	public syvelinGui3dEveBackBarProEvent onBackCallback { get { return _base.onBackCallback; } set { _base.onBackCallback = value; } }
	public float barHeight { get { return _base.barHeight; } }
	public syvelinGui3dEveRowListEndAnimationProEvent onEndAnimation { get {return _onEndAnimation; } set {_onEndAnimation = value; } }
	public syvelinGui3dEveRowListEndAnimationProEvent onEndHide { get {return _onEndHide; } set {_onEndHide = value; } }
	
	//read only
	public syvelinIGui3dItem item { get { return _base.item; } }
	public syvelinIGui3dMeshText text { get { return _base.text; } }
	public float zHeight { get { return _base.zHeight + _zHeight; } }
	
	public string titleList {
		get { return _base.title.text; }
		set
		{
			_base.title.text = value;
			_base.title.Update();
		}
	}
	public string label {
		get { return _base.text.text; }
		set { _base.text.text = value; }
	}
	
	public void Update()
	{
		_base.Update();
		update_presentation();
	}
	
	public void onAwake(MonoBehaviour behaviour)
	{
		_behaviour = behaviour;
		GameObject oGameObject = _behaviour.gameObject;
		
		_base.onAwake(behaviour);
		// These subscriptions are what make a resize or a size change rerun update_presentation,
		// so onAwake must run before the panel can follow the view.
		_base.item.onScreenChangedCallback += onScreenChanged;
		_base.item.onLayerChangedCallback += onLayerChanged;
		_base.item.onSizeChangedCallback += onSizeChanged;
		_base.item.onTransparencyCallback += onTransparencyChanged;
		_base.item.name = "rowList";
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
		_base.item.layer = oObj.layer;
	}
	private void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
	{
		update_presentation();
	}
	private void onTransparencyChanged(float transparency)
	{
		_base.item.transparency = transparency;
	}
	
	private void update_presentation()
	{
		if ( ! isHide )
		{
			// Shown: the left edge sits one row height in from the view's left side, and the width
			// is the view width minus that row. For example, if worldViewMin.x is -8, the view is
			// 16 wide and a row is 1 high, x is -7 and the width is 15.
			_base.item.transform.localPosition = new Vector3(Gui.System.mainCamera.worldViewMin.x + msUtility.CalculateHeightRow(0), 1, _base.item.transform.localPosition.z);
			_base.item.size = new Vector3(Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0), 2, _base.item.size.z);
		}
		else
		{
			// Hidden: same width, but the left edge sits on worldViewMax.x, so the whole panel
			// lies past the right border.
			_base.item.transform.localPosition = new Vector3(Gui.System.mainCamera.worldViewMax.x, 1, _base.item.transform.localPosition.z);
			_base.item.size = new Vector3(Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0), 2, _base.item.size.z);
		}
		
		// Each child takes the panel width but keeps its own height and depth; the list then lays
		// itself out again.
		foreach( syvelinIGui3dBaseController controller in list.children )
			controller.item.size = new Vector3 ( _base.item.size.x, controller.item.size.y, controller.item.size.z );
		
		list.Update();
	}
	
	private void Show()
	{
		if ( isHide )
		{
			// Every call adds a new animation component to the item's game object instead of
			// reusing one.
			syvelinAnimationClipEmpty emptyAnimation = this.item.gameObject.AddComponent<syvelinAnimationClipEmpty>();
			syvelinIAnimationClip anim = emptyAnimation.syvelinAnimationClip;
			// isHide flips before the slide starts, so a second Show during those 0.25 seconds
			// does nothing.
			isHide = ! isHide;
			anim.duration = 0.25f;
			anim.easeType = syvelinAnimatorEase.EType.OutLinear;
			anim.start = _base.item.transform.localPosition;
			anim.end = new Vector3(Gui.System.mainCamera.worldViewMin.x + msUtility.CalculateHeightRow(0), 1, _base.item.transform.localPosition.z);
			// onEndAnimation is raised when the slide begins, not when it finishes.
			anim.onStartCallback += (sender, easeDelta) => { if (_onEndAnimation != null) _onEndAnimation(); };
			anim.onUpdateCallback += (sender, easeDelta) => {_base.item.transform.localPosition = Vector3.Lerp((Vector3)sender.start, (Vector3)sender.end, easeDelta);};
			anim.onEndCallback += (sender, easeDelta) => {};
			anim.Start();
		}
	}
	
	 /// <summary>
	 /// Animate(true) is simply Show. Animate(false) on a visible panel slides it to the right
	 /// edge, then marks it hidden and calls Show, so it slides straight back in. On a hidden panel
	 /// it does nothing.
	 /// </summary>
	 public void Animate(Boolean show)
	 {
		if ( ! show )
		{
			if ( ! isHide )
			{
				syvelinAnimationClipEmpty emptyAnimation = this.item.gameObject.AddComponent<syvelinAnimationClipEmpty>();
				syvelinIAnimationClip anim = emptyAnimation.syvelinAnimationClip;
				anim.duration = 0.25f;
				anim.easeType = syvelinAnimatorEase.EType.OutLinear;
				anim.start = _base.item.transform.localPosition;
				anim.end = new Vector3(Gui.System.mainCamera.worldViewMax.x, 1, _base.item.transform.localPosition.z);
				anim.onStartCallback += (sender, easeDelta) => {};
				anim.onUpdateCallback += (sender, easeDelta) => { _base.item.transform.localPosition = Vector3.Lerp((Vector3)sender.start, (Vector3)sender.end, easeDelta); };
				anim.onEndCallback += (sender, easeDelta) => { isHide = ! isHide; Show();};
				anim.Start();
			}
		}
		else
		{
			Show();
		}
	}
	
	public void Hide()
	{
		if ( ! isHide )
		{
			syvelinAnimationClipEmpty emptyAnimation = this.item.gameObject.AddComponent<syvelinAnimationClipEmpty>();
			syvelinIAnimationClip anim = emptyAnimation.syvelinAnimationClip;
			anim.duration = 0.25f;
			anim.easeType = syvelinAnimatorEase.EType.OutLinear;
			anim.start = _base.item.transform.localPosition;
			anim.end = new Vector3(Gui.System.mainCamera.worldViewMax.x, 1, _base.item.transform.localPosition.z);
			anim.onStartCallback += (sender, easeDelta) => {};
			anim.onUpdateCallback += (sender, easeDelta) => { _base.item.transform.localPosition = Vector3.Lerp((Vector3)sender.start, (Vector3)sender.end, easeDelta); };
			// isHide flips only once the slide-out has ended, just before onEndHide is raised.
			anim.onEndCallback += (sender, easeDelta) => { isHide = ! isHide; if (_onEndHide != null) _onEndHide(); };
			anim.Start();
		}
	}
	
	public void AddItem(syvelinIGui3dBaseController item)
	{
		_base.AddItem ( item );
	}
	
	public void RemoveAllItems(bool destroy = true)
	{
		_base.RemoveAllItems ( destroy );
	}
}
