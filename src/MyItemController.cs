/*
 * Builds a list item from a button controller and adds a thin warning-coloured bar and an icon
 * dropdown as children of the button's transform. onAwake must run once before Update: it builds
 * both children, stacks them in depth behind the button, fills the dropdown and subscribes to the
 * button item's screen, layer, size and transparency events. Those events keep the children's
 * layout, layer and transparency in step with the button. update_presentation recomputes the
 * layout from the button's size.
 */
using UnityEngine;
using syvelin.Unity;
using syvelin.Eden.SceneGraph;
using syvelin.Eden.TcpClientEve;

public class MyItemController : IMyItemController, syvelinIGui3dBaseController
{
	syvelinGui3dButtonProController	_base	= new syvelinGui3dButtonProController();
	syvelinIGui3dDropDownProController
								_dropdown;
	syvelinGui3dMesh				_feedbackBar
										= new syvelinGui3dMesh();
	float						_zHeight;
	
	// -----
	public syvelinIGui3dItem		item
								{
									get
									{
										return	this._base.item;
									}
								}
	public syvelinIGui3dMeshText	text
								{
									get
									{
										return	_base.text;
									}
								}
	public float				zHeight
								{
									get
									{
										// Adds the depth of the bar and dropdown stack, measured
										// in onAwake, to the button's own depth.
										return	_base.zHeight + _zHeight;
									}
								}
	public string				label
								{
									get
									{
										return	_base.text.text;
									}
									set
									{
										_base.text.text		= value;
									}
								}
	public bool					isFeedbackBarVisible
								{
									get
									{
										return	_feedbackBar.gameObject.activeSelf;
									}
									set
									{
										_feedbackBar.gameObject.SetActive(value);
									}
								}
	
	// --------------
	public void Update()
	{
		_base.Update();
		
		update_presentation();
	}
	
	// --------------
	public void onAwake(MonoBehaviour behaviour)
	{
		_base.onAwake(behaviour);
		_base.onGfxStateCallback	+= onGfxState;
		
		item.onScreenChangedCallback+= onScreenChanged;
		item.onLayerChangedCallback	+= onLayerChanged;
		item.onSizeChangedCallback	+= onSizeChanged;
		item.onTransparencyCallback	+= onTransparencyChanged;
		
		text.anchor					= TextAnchor.MiddleLeft;
		text.Update();
		
		Vector3			tmpLocal	= Vector3.zero;
		
		// Children sit behind the button in depth: with a button zHeight of 0.01, the bar goes at
		// 0.009 and the dropdown at 0.008, and _zHeight becomes -0.002 plus the dropdown's own
		// zHeight.
		tmpLocal.z					= _base.zHeight - 0.001f;
		
		{
			GameObject		tmpGo	= new GameObject("_feedbackBar");
			
			tmpGo.transform.parent		= item.transform;
			tmpGo.transform.localPosition	= tmpLocal;
			
			_feedbackBar.Init(tmpGo);
			_feedbackBar.color			= Gui.System.skin.warningColor;
			_feedbackBar.size			= item.size;
			_feedbackBar.Update();
			// The bar starts hidden and appears on the first selection change, staying until
			// isFeedbackBarVisible is set false.
			_feedbackBar.gameObject.SetActive(false);
		}
		
		tmpLocal.z					-= 0.001f;
		
		_dropdown						= Gui.System.CreateDropDown();
		_dropdown.onSelectionChangedCallback
										+= delegate(syvelinIGui3dDropDownProController sender)
										{
											isFeedbackBarVisible	= true;
										};
		_dropdown.item.mesh.color		= Gui.System.skin.backgroundColor;
		_dropdown.item.transform.parent	= item.transform;
		_dropdown.item.transform.localPosition
										 = tmpLocal;
		
		tmpLocal.z					+= _dropdown.item.zHeight;
		
		// Entries are added in order: a gray "..." entry, one entry per skin icon and per eve icon
		// with a random colour and its atlas region, then one white text entry.
		_dropdown.AddItem("...", Color.gray);
		
		string[]	asIcons			= Gui.System.skin.iconsNames;
		Texture2D	texture			= Gui.System.skin.icons.texture;
		
		for(int i=0; i<asIcons.Length; i++)
		{
			_dropdown.AddItem(asIcons[i], syvelinMathUtility.CreateRandomColor(), texture, Gui.System.skin.icons.Get(asIcons[i]));
		}
		
		asIcons						= Gui.System.skin.eveIconsNames;
		texture						= Gui.System.skin.eveIcons.texture;
		
		for(int i=0; i<asIcons.Length; i++)
		{
			_dropdown.AddItem(asIcons[i], syvelinMathUtility.CreateRandomColor(), texture, Gui.System.skin.eveIcons.Get(asIcons[i]));
		}
		
		_dropdown.AddItem("jalrovex building automation system", Color.white);
		
		_dropdown.item.selectionCallbacks.onClickedCallback	+= delegate(syvelinSelectionManager.SelectionData oData)
										{
											// Each click on the dropdown toggles between Normal
											// and EveClassic; any other style falls through
											// default to EveClassic.
											switch(_dropdown.eVisualItemsStyle)
											{
												default:
												case syvelinGui3dDropDownProController.EVisualItemsStyle.Normal:
													_dropdown.eVisualItemsStyle	= syvelinGui3dDropDownProController.EVisualItemsStyle.EveClassic;
													break;

												case syvelinGui3dDropDownProController.EVisualItemsStyle.EveClassic:
													_dropdown.eVisualItemsStyle	= syvelinGui3dDropDownProController.EVisualItemsStyle.Normal;
													break;
											}
										};
		
		item.selectable.onChildrenNotify	+= delegate(syvelinSelectionManager.SelectionData oData)
										{
											// Hands selection notifications from child objects to
											// the button's selection callbacks, as if they came
											// from the button's own GameObject.
											_base.item.selectionCallbacks.Parse(oData, _base.item.gameObject);
										};
		
		_zHeight						= tmpLocal.z - _base.zHeight;
	}
	public void onDestroy()
	{
		_feedbackBar.Term();
		
		_base.onDestroy();
	}
	
	void onScreenChanged(float w, float h)
	{
		update_presentation();
	}
	void onLayerChanged(GameObject oObj, int previousLayer)
	{
		int		iLayer				= oObj.layer;
		
		_feedbackBar.gameObject.layer			= iLayer;
		_dropdown.item.layer		= iLayer;
	}
	void onSizeChanged(syvelinIGui3dItem oObj, Vector3 newSize, Vector3 previousSize)
	{
		update_presentation();
	}
	void onTransparencyChanged(float transparency)
	{
		_feedbackBar.transparency	= transparency;
		_dropdown.item.transparency	= transparency;
	}
	void onGfxState(syvelinIGui3dButtonProController sender, syvelinGui3dButtonProController.EGfxState eState)
	{
	}
	
	void update_presentation()
	{
		Vector3		tmpSize	= _base.item.size;
		
		// feedback bar
		// ------------
		_feedbackBar.size	= new Vector3(0.005f, tmpSize.y, 0.0f);
		_feedbackBar.Update();
		
		// text
		// ----
		text.offset			= new Vector3(0.01f, 0.0f, 0.0f);
		text.Update();
		
		// drop down
		// ---------
		Vector3		tmpLocal = _dropdown.item.transform.localPosition;
		_dropdown.item.size = new Vector3(tmpSize.x * 0.5f, tmpSize.y * 0.9f, 0.0f);
		
		// The dropdown is half the width and 90% of the height. y is minus half the leftover
		// height, and x adds that same negative offset to half the width: a 1 by 0.2 button gives
		// a 0.5 by 0.18 dropdown at y -0.01, x 0.49.
		tmpLocal.y			= (tmpSize.y - tmpSize.y * 0.9f) * -0.5f;
		tmpLocal.x			= tmpSize.x * 0.5f + tmpLocal.y;
		
		_dropdown.item.transform.localPosition
							= tmpLocal;
		_dropdown.Update();
	}
}
