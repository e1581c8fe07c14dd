/*
 * Drives a list-based 3D menu from a tree of scene-graph nodes, building and swapping three lazily
 * created lists: a main bar of icons, a tab bar of icons and a vertical list of control rows.
 * PopulateList is the entry point: it looks at the first child of the incoming node to decide
 * which list to show, clears the listeners left by the previously shown node, and then builds the
 * matching list through buildMainList, buildTabList or buildRowList. Each builder calls
 * CreateGfxComponent once per child node, which makes one control for that node's type and binds
 * it to the node in both directions. In that binding, the node's onValueChangeCallback forwards
 * local changes to the IEveClientController and applies remote changes to the control, while the
 * control's own events write user input back into the node. Clean destroys the lists and popup and
 * resets the shared static lookup.
 */
using UnityEngine;
using syvelin;
using syvelin.Unity;
using syvelin.Eden.SceneGraph;
using System.Collections.Generic;

public class msSceneController
{
	// Component IDs to assign
	private int iconID = 0;
	
	/// <summary>
	/// Every node callback's EChanger.Model branch calls DispatchNodeValue on this, so it must be
	/// assigned through EveController before any bound node value changes.
	/// </summary>
	private syvelin.Unity.IEveClientController m_eve;
    private syvelinIGui3dEveMainListProController mainList;
	private syvelinIGui3dEveTabListProController tabList;
	private syvelinIGui3dEveRowListProController rowList;
	private syvelinIGui3dEvePopUpProController popup;
	
	/// <summary>
	/// Static, so one map is shared by every instance; it is replaced wholesale by InitDictionary,
	/// which Clean calls.
	/// </summary>
	private static Dictionary<syvelinIGui3dBaseController,Tree<syvelin.Eden.SceneGraph.Base>> controller = new Dictionary<syvelinIGui3dBaseController,Tree<syvelin.Eden.SceneGraph.Base>>();
	
	private bool first = true;
	
	/// <summary>
	/// The node shown by the last PopulateList that rebuilt the lists; the next rebuild clears the
	/// value callbacks of its children so they stop driving controls that are about to be removed.
	/// </summary>
	private Tree<syvelin.Eden.SceneGraph.Base> prevModel = null;
	
	/// <summary>
	/// Toggled by every row built in CreateGfxComponent (except IPCamera and the bar icons) so rows
	/// alternate between skin colours A and B; PopulateList resets it to true so each rebuilt list
	/// starts with A.
	/// </summary>
	private bool rowBkgColorA = true;

	public syvelinIGui3dEveMainListProController MainList {
		get {
			return mainList;
		}
	}

	public syvelinIGui3dEveTabListProController TabList {
		get {
			return tabList;
		}
	}

	public syvelinIGui3dEveRowListProController RowList {
		get {
			return rowList;
		}
	}

	public syvelinIGui3dEvePopUpProController PopUp {
		get {
			return popup;
		}
		set {
			popup=value;
		}
	}

	public IEveClientController EveController {
		get {
			return m_eve;
		}
		set {
			m_eve=value;
		}
	}

	/// <summary>
	/// Returns the tree registered for sender, or null when sender was never added or the map was
	/// reset.
	/// </summary>
	public static syvelin.Tree<syvelin.Eden.SceneGraph.Base> Get (syvelinIGui3dBaseController sender)
	{
		syvelin.Tree<syvelin.Eden.SceneGraph.Base> model = null;
		if( controller.ContainsKey( sender ) )
			controller.TryGetValue( sender, out model );

		return model;
	}

	/// <summary>
	/// Replaces the map instead of clearing it, so a reference to the old map keeps its entries.
	/// </summary>
	public static void InitDictionary () {
		controller = new Dictionary<syvelinIGui3dBaseController,Tree<syvelin.Eden.SceneGraph.Base>>();
	}

	/// <summary>
	/// Dictionary.Add throws if key is already present, so each button can be registered only once
	/// between resets.
	/// </summary>
	public static void Add (syvelinIGui3dButtonProController key, Tree<Base> value)
	{
		controller.Add( key, value );
	}

	/// <summary>
	/// Icon taken from the node entered from a main or tab bar; it is reused as the row list header
	/// icon and as the icon of the TimedThermostat and RGB popups, so those paths need it set
	/// first.
	/// </summary>
	private syvelin.Eden.SceneGraph.Icon menuIcon;
	// Callback for UI events, on click
	private msButtonProEvent _onClickedCallback = null;
	/// <summary>
	/// Invoked with the created control and its node when a bar icon or a row with a submenu arrow
	/// is clicked; it must be assigned before such a click, since the handlers call it without a
	/// null check.
	/// </summary>
	public msButtonProEvent onClickedCallback {
		get {
			return _onClickedCallback;
		}
		set {
			_onClickedCallback=value;
		}
	}
	
	// Helper variable for passing the current model
	private Tree<syvelin.Eden.SceneGraph.Base> _glnode;
	/// <summary>
	/// The node most recently passed to PopulateList on its rebuild path; it is not updated when
	/// the main list is only shown again.
	/// </summary>
	public Tree<syvelin.Eden.SceneGraph.Base> CurrentNode
	{
		get {
			return _glnode;
		}
	}

	/// <summary>
	/// Same value as prevModel; after a rebuild it equals CurrentNode.
	/// </summary>
	public Tree<syvelin.Eden.SceneGraph.Base> PreviousNode {
		get{
			return prevModel;
		}
	}
	
	/// <summary>
	/// Shows model as a menu: a first child of type MainBar means main icons, TabBar means tab
	/// icons, and anything else means control rows whose header is menuIcon and model's name. The
	/// rebuild path runs when no main list exists yet, or when the main list already has items and
	/// model's first child is not a MainBar. Otherwise, meaning an empty main list or a MainBar
	/// model over a filled main list, the existing main list is just shown again. For example, a
	/// second call with the root MainBar tree after building it once only calls mainList.Show().
	/// </summary>
	public void PopulateList(Tree<syvelin.Eden.SceneGraph.Base> model, ResourcesManager m_resources)
	{
		// Rebinds the end-of-animation handler to this call's model so the rows built when the
		// animation ends belong to the node now being shown, not the one captured when the list
		// was created.
		if(rowList!=null){
				rowList.onEndAnimation = ()=>{		
					if( rowList.list.children.Count>0)
						rowList.RemoveAllItems( true );	
					buildRowList(model, m_resources);		
				} ;
			}
			// If there isn't any main list or the content of it isn't a menu we need to build a new one
		if( (mainList==null)
				|| ( (mainList.ChildCount!=0)
					&& (model.children[0].data.eType!=EType.MainBar)
				)
			)
		{
			// menuIcon changes only when a previous model exists and model's siblings start with a
			// MainBar or TabBar, i.e. model was reached from a bar; deeper row submenus keep the
			// bar's icon.
			if( prevModel != null )
				if( (model.parent.children[0].data.eType == EType.MainBar) || (model.parent.children[0].data.eType == EType.TabBar) )
					menuIcon = model.data.icons[0];
			
			// Set a new global variable pointing to the incoming tree structure
			_glnode = model;

			// Each rebuilt list starts its alternation with background colour A.
			rowBkgColorA = true;
			// Any exception below is written out and swallowed, leaving the lists in whatever
			// state they reached; a model with no children reaches here through the children[0]
			// reads after the count check.
			try
			{
				if (model.children.Count > 0)
				{
					if( mainList==null)
					{
						// Main list spans the camera's full horizontal world extent with a height
						// of 2.0.
						mainList = msTest.create_mainList();
						mainList.item.size = new Vector3(Gui.System.mainCamera.worldViewDelta.x, 2.0f , 0);
					}

					if( tabList==null)
					{
						tabList = msTest.create_eveTabList();
						
					}

					if( rowList == null )
					{
						// Row list
						rowList = msTest.create_eveRowList ();
						rowList.list.horizontal = false;
						// The row list is one row height narrower than the view and placed at the
						// view's right edge at z -0.001; rows built later copy its width.
						rowList.item.size = new Vector3 (Gui.System.mainCamera.worldViewDelta.x - msUtility.CalculateHeightRow(0), 2.0f, 0);
						rowList.item.transform.localPosition = new UnityEngine.Vector3 (Gui.System.mainCamera.worldViewMax.x, 1.0f, -0.001f);
						rowList.list.scrollBar.item.isActive = false;
						rowList.list.outline = false;
						rowList.item.name = "rowList";

						// Rows are not built directly in PopulateList; they are built when the row
						// list reports the end of an animation, after clearing any existing items.
						rowList.onEndAnimation = ()=>{		
							if( rowList.list.children.Count>0)
								rowList.RemoveAllItems( true );	
							buildRowList(model, m_resources);		
						} ;
					}

					// Animation paramenters setup
					switch (model.children [0].data.eType) {
					// Returning to the main bar drops the old rows' listeners and empties both bar
					// lists; buildMainList refills the main list below.
					case EType.MainBar:
						// Anihilate listener events of the row controls
						if( (prevModel!=null) && (prevModel.children!=null) )
						{
							// Nulling each previous child's callback detaches the controls built
							// for it, so later value changes on those nodes no longer reach them.
							for (int i=0; i<prevModel.children.Count; ++i)
							{
								prevModel.children[i].data.onValueChangeCallback = null;
							}
						}

						mainList.RemoveAllItems(true);
						tabList.RemoveAllItems(true);
						break;
					// Entering a tab bar runs the tab list's hide animation and then empties it
					// before buildTabList refills it.
					case EType.TabBar:
						tabList.Animate(false);
						// Anihilate listener events of the row controls
						if( (prevModel!=null) && (prevModel.children!=null) )
						{
							for (int i=0; i<prevModel.children.Count; ++i)
							{
								prevModel.children[i].data.onValueChangeCallback = null;
							}
						}

						tabList.RemoveAllItems(true);
						break;
					// Entering a row page animates the row list out, which leads to its
					// end-of-animation handler building the new rows, and hides the tab list.
					default:
						// Anihilate listener events of the row controls
						if( (prevModel!=null) && (prevModel.children!=null) )
						{
							for (int i=0; i<prevModel.children.Count; ++i)
							{
								prevModel.children[i].data.onValueChangeCallback = null;
							}
						}

						rowList.Animate(false);
						tabList.Hide();
						break;
					}
				}

				// Recorded before the show and build steps, so even if they throw, the next call
				// still clears this model's listeners.
				prevModel = model;
				
				// Show the list that matches the content type
				if (model.children [0].data.eType != EType.MainBar && model.children [0].data.eType != EType.TabBar) {
					// Row page: the row list animates in and the main list hides; the tab list was
					// already hidden in the switch above.
					rowList.Animate(true);
					mainList.Hide();
				} else if (model.children [0].data.eType == EType.TabBar) {
					// Tab page: rows hide, the tab list animates in, and the main list hides.
					rowList.Hide();
					tabList.Animate(true);
					mainList.Hide();
				}
				
				// Populate the row
				if (model.children [0].data.eType != EType.MainBar && model.children [0].data.eType != EType.TabBar) {
					// The header uses menuIcon's texture, offset, size and colour, so a row page
					// entered before any bar has set menuIcon fails here and lands in the catch.
					rowList.icon.texture = m_resources.GetTexture2D(menuIcon.srcId);
					rowList.icon.textureOffset = new Vector2(menuIcon.textureTransform.offset[0], menuIcon.textureTransform.offset[1]);
					rowList.icon.textureSize = new Vector2(menuIcon.textureTransform.size[0], menuIcon.textureTransform.size[1]);
					rowList.icon.color = new UnityEngine.Color32(menuIcon.color.r, menuIcon.color.g, menuIcon.color.b, menuIcon.color.a);
					rowList.titleList = model.data.name;
				}

				// Bar lists are built immediately, while the row list is built from its
				// end-of-animation handler.
				if (model.children[0].data.eType == EType.MainBar) {
					buildMainList(model, m_resources);
				}else if (model.children [0].data.eType == EType.TabBar) {
					buildTabList(model, m_resources);
				}

			}
			catch (System.Exception e)
			{
				Console.WriteLine (e);
			}
			
		// Otherwise the main menu is shown again
		} else {
			// Main list already built and either empty or being returned to: no rebuild, just make
			// it visible.
			mainList.Show();
		}
	}
	
	/// <summary>
	/// Returns a new control for node, chosen by node.data.eType, with its appearance and bindings
	/// set up; any type without a case returns null, which the builders skip. Row cases share one
	/// pattern: create the row, show the feedback bar while the node is waiting for a response, set
	/// node.data.onValueChangeCallback, push the current value, apply the alternating background,
	/// and add a submenu click when the node has children.
	/// </summary>
	private syvelinIGui3dBaseController CreateGfxComponent(Tree<syvelin.Eden.SceneGraph.Base> node, ResourcesManager m_resources)
	{
		syvelinIGui3dBaseController item = null;
		
		switch(node.data.eType)
		{
		// Drop-down row whose entries come from the Combo's descriptions, one icon per
		// description.
		case EType.Combo:
		{
			syvelinIGui3dEveRowDropDownProController cnt = msTest.create_rowDropDown(node.data.name);
			Combo cmb = node.data as Combo;
			if (cmb.isWaitingResponse)
				cnt.isFeedbackBarVisible = true;
			
			// EChanger.Model means the node changed locally: send it through m_eve and show the
			// feedback bar until the reply. EChanger.Eve means a value arrived from the
			// controller: hide the bar and move the selection to the node's value.
			cmb.onValueChangeCallback = delegate(Base sender, EChanger eChanger)
			{
				Combo model = (node.data as Combo);
				switch(eChanger)
				{
				case EChanger.Model:
					m_eve.DispatchNodeValue( sender );
					cnt.isFeedbackBarVisible = true;
					break;
				case EChanger.Eve:
					cnt.isFeedbackBarVisible = false;
					cnt.dropDown.selectedItem = model.value;
					cnt.dropDown.Update();
					break;
				default:
					break;
				}
			};

			item = cnt;
			
			// Reads cmb.icons[i] for every description index, so icons must have at least as many
			// entries as descriptions.
			for (int i=0; i<cmb.descriptions.Count; ++i) {
				Texture2D icon = m_resources.GetTexture2D(cmb.icons[i].srcId);
				UnityEngine.Color32 color = new UnityEngine.Color32(cmb.icons[i].color.r, cmb.icons[i].color.g, cmb.icons[i].color.b, cmb.icons[i].color.a);
				
				cnt.dropDown.AddItem(cmb.descriptions[i], color, icon, msUtility.textureTransform(cmb.icons[i].textureTransform.size, cmb.icons[i].textureTransform.offset) );
			}
			
			cnt.dropDown.selectedItem = cmb.value;

			// Alternation example: three rows built after the reset get A, B, A, and rowBkgColorA
			// ends false.
			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			// Rows take the row list's width, so rowList must already exist when rows are built,
			// which the end-of-animation path guarantees.
			item.item.size = new Vector3(rowList.item.size.x , item.item.size.y, item.item.size.z);
					
					item.text.text = node.data.name;
					item.text.Update();
			
			item = cnt;
			
			// Only nodes with children get the arrow and a click that hands the row and its node
			// to onClickedCallback, which typically opens that node as the next page.
			if (node.children.Count>0) {
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
				
			// Writes the chosen index back into the node as a byte, so indices above 255 would
			// wrap.
			cnt.dropDown.onSelectionChangedCallback += new syvelinGui3dDropDownProEvent(delegate(syvelinIGui3dDropDownProController sender) {
				cmb.SetValue((byte)cnt.dropDown.selectedItem);
			});
			
			break;
		}
		// Two-state indicator: value 0 shows color0, value 1 shows color1, and any other value
		// leaves the current colour unchanged.
		case EType.InfoColor:
		{
			syvelinIGui3dEveRowInfoColorProController cnt = msTest.create_rowInfoColor (node.data.name);
			InfoColor info = node.data as InfoColor;
			if (info.isWaitingResponse)
				cnt.isFeedbackBarVisible = true;
			
			info.onValueChangeCallback = delegate(Base sender, EChanger eChanger) {
				InfoColor model = (node.data as InfoColor);
				switch(eChanger)
				{
				case EChanger.Model:
					m_eve.DispatchNodeValue( sender );
					cnt.isFeedbackBarVisible = true;
					break;
				case EChanger.Eve:
					cnt.isFeedbackBarVisible = false;
					if( model.value==0)
					{
						cnt.SetColor(new UnityEngine.Color32(model.color0.r,model.color0.g,model.color0.b,model.color0.a));
					}
					else if( model.value==1)
					{
						cnt.SetColor(new UnityEngine.Color32(model.color1.r,model.color1.g,model.color1.b,model.color1.a));
					}
					break;
				default:
					break;
				}
			};

			// The initial colour uses the same 0/1 mapping as the Eve branch above.
			if( info.value == 0)
			{
				cnt.SetColor(new UnityEngine.Color32(info.color0.r,info.color0.g,info.color0.b,info.color0.a));
			}
			else if( info.value == 1)
			{
				cnt.SetColor(new UnityEngine.Color32(info.color1.r,info.color1.g,info.color1.b,info.color1.a));
			}
			
			item = cnt;

			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			
			item = cnt;

			item.item.size = new Vector3(rowList.item.size.x , item.item.size.y, item.item.size.z);
			item.text.text = node.data.name;
			item.text.Update();

			if (node.children.Count>0) {
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
			
			break;
		}
		
		// Like InfoColor, but each state also swaps the text: 0 gives color0 and text0, 1 gives
		// color1 and text1.
		case EType.InfoText:
		{
			syvelinIGui3dEveRowInfoColorTextProController cnt = msTest.create_rowInfoColorText (node.data.name);
			InfoText info = node.data as InfoText;
			if (info.isWaitingResponse)
				cnt.isFeedbackBarVisible = true;
			
			info.onValueChangeCallback = delegate(Base sender, EChanger eChanger) {
				InfoText model = (node.data as InfoText);
				switch(eChanger)
				{
				case EChanger.Model:
					m_eve.DispatchNodeValue( sender );
					cnt.isFeedbackBarVisible = true;
					break;
				case EChanger.Eve:
					cnt.isFeedbackBarVisible = false;
					if( model.value==0)
					{
						cnt.SetColor(new UnityEngine.Color32(model.color0.r,model.color0.g,model.color0.b,model.color0.a));
						cnt.SetText(model.text0);
					}
					else if( model.value==1)
					{
						cnt.SetColor(new UnityEngine.Color32(model.color1.r,model.color1.g,model.color1.b,model.color1.a));
						cnt.SetText(model.text1);
					}
					break;
				default:
					break;
				}
			};
			
			if( info.value == 0)
			{
				cnt.SetColor(new UnityEngine.Color32(info.color0.r,info.color0.g,info.color0.b,info.color0.a));
				cnt.SetText( info.text0 );
			}
			else if( info.value == 1)
			{
				cnt.SetColor(new UnityEngine.Color32(info.color1.r,info.color1.g,info.color1.b,info.color1.a));
				cnt.SetText( info.text1 );
			}

			item = cnt;

			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			
			item = cnt;

			item.item.size = new Vector3(rowList.item.size.x , item.item.size.y, item.item.size.z);
			item.text.text = node.data.name;
			item.text.Update();

			if (node.children.Count>0) {			
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
			
			break;
		}
		
		// Read-only row: the value is set once and no node callback is registered, so later
		// changes to the node are not reflected until the list is rebuilt.
		case EType.Info:
		{
			syvelinIGui3dEveRowInfoProController cnt = msTest.create_rowInfo (node.data.name);
			Info info = node.data as Info;
			
			cnt.SetValue( info.value );
			
			item = cnt;
			
			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			
			item = cnt;

			item.item.size = new Vector3(rowList.item.size.x , item.item.size.y, item.item.size.z);
			item.text.text = node.data.name;
			item.text.Update();

			if (node.children.Count>0) {
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
			
			break;
		}
		
		// Lock row: the label comes from the node's name and the control is given the
		// msUtility.CalculateMD5Hash result of the node's password.
		case EType.Lock:
		{
			syvelinIGui3dEveRowLockProController cnt = msTest.create_rowLock (node.data.name);
			Lock lockGraph = node.data as Lock;

			cnt.text.text = lockGraph.name;
			cnt.password = msUtility.CalculateMD5Hash (lockGraph.password);
			
			// Added with += so any handler the control already had stays; the toggle's state is
			// written back as 1 or 0.
			cnt.onValueChangeCallback += delegate(syvelinIGui3dEveRowLockProController sender) {
				
				if( sender.GetValue() )
					lockGraph.SetValue( 1 );
				else
					lockGraph.SetValue( 0 );
				
			};
			
			// Values other than 0 or 1 leave the control in its default state, both here and in
			// the Eve branch below.
			if( lockGraph.value == 0)
			{
				cnt.SetValue(false);
			}
			else if( lockGraph.value == 1)
			{
				cnt.SetValue(true);
			}
			
			lockGraph.onValueChangeCallback = delegate(Base sender, EChanger eChanger) {
				
				Lock model = (node.data as Lock);
				switch(eChanger)
				{
				case EChanger.Model:
					m_eve.DispatchNodeValue( sender );
					cnt.isFeedbackBarVisible = true;
					break;
				case EChanger.Eve:
					cnt.isFeedbackBarVisible = false;
					if( model.value==0)
					{
						cnt.SetValue(false);
					}
					else if( model.value==1)
					{
						cnt.SetValue(true);
					}
					break;
				default:
					break;
				}
				
			};
			
			item = cnt;
			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			
			item = cnt;

			item.item.size = new Vector3(rowList.item.size.x , item.item.size.y, item.item.size.z);

					item.text.Update();

			if (node.children.Count>0) {
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
			
			break;
		}
		
		// Pulse row, sized with overflowScale 0.8 x 1.0 like Scenario and Switch; true or false on
		// the control maps to 1 or 0 on the node.
		case EType.Pulse:
		{
			syvelinIGui3dEveRowPulseProController cnt = msTest.create_rowPulse (node.data.name);
			cnt.baseItemRow.overflowScale = new Vector3(0.8f,1.0f);
			Pulse pulse = node.data as Pulse;
			if (pulse.isWaitingResponse)
				cnt.isFeedbackBarVisible = true;
			
			pulse.onValueChangeCallback = delegate(Base sender, EChanger eChanger) {
				
				Pulse model = (node.data as Pulse);
				switch(eChanger)
				{
				case EChanger.Model:
					m_eve.DispatchNodeValue( sender );
					cnt.isFeedbackBarVisible = true;
					break;
				case EChanger.Eve:
					cnt.isFeedbackBarVisible = false;
					if( model.value==0)
					{
						cnt.SetValue(false);
					}
					else if( model.value==1)
					{
						cnt.SetValue(true);
					}
					break;
				default:
					break;
				}
				
			};
			
			item = cnt;

			if( pulse.value == 0)
			{
				cnt.SetValue(false);
			}
			else if( pulse.value == 1)
			{
				cnt.SetValue(true);
			}

			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			
			item = cnt;

			item.item.size = new Vector3(rowList.item.size.x , item.item.size.y, item.item.size.z);
			item.text.text = node.data.name;
			item.text.Update();

			if (node.children.Count>0) {
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
			
			// Assigned with =, so it replaces rather than adds to any handler the control had.
			cnt.onValueChangeCallback = delegate(syvelinIGui3dEveRowPulseProController sender) {
				
				if( sender.GetValue() )
					pulse.SetValue( 1 );
				else
					pulse.SetValue( 0 );
				
			};
			
			break;
		}
		
		// Scenario row, using the same 0/1 to false/true mapping as Pulse, but its control handler
		// is added with += and the initial value is set last.
		case EType.Scenario:
		{
			syvelinIGui3dEveRowScenarioProController cnt = msTest.create_rowScenario (node.data.name);
			cnt.baseItemRow.overflowScale = new Vector3(0.8f,1.0f);
			Scenario scenario = node.data as Scenario;
			if (scenario.isWaitingResponse)
				cnt.isFeedbackBarVisible = true;
			
			scenario.onValueChangeCallback = delegate(Base sender, EChanger eChanger) {

				Scenario model = (node.data as Scenario);
				switch(eChanger)
				{
				case EChanger.Model:
					m_eve.DispatchNodeValue( sender );
					cnt.isFeedbackBarVisible = true;
					break;
				case EChanger.Eve:
					cnt.isFeedbackBarVisible = false;
					if( model.value==0)
					{
						cnt.SetValue(false);
					}
					else if( model.value==1)
					{
						cnt.SetValue(true);
					}
					break;
				default:
					break;
				}
				
			};
			
			item = cnt;
			
			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			
			item = cnt;

			item.item.size = new Vector3(rowList.item.size.x , item.item.size.y, item.item.size.z);
			item.text.text = node.data.name;
			item.text.Update();

			if (node.children.Count>0) {
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
			
			cnt.onValueChangeCallback += delegate(syvelinIGui3dEveRowScenarioProController sender) {
				
				if( sender.GetValue() )
					scenario.SetValue( 1 );
				else
					scenario.SetValue( 0 );
				
			};
			
			if( scenario.value == 0)
			{
				cnt.SetValue(false);
			}
			else if( scenario.value == 1)
			{
				cnt.SetValue(true);
			}
			
			break;
		}
		
		// Seeker row with four states; the node's ESeekerValue maps one to one onto the control's
		// SeekerValue, e.g. PrevPlay becomes prevPlay.
		case EType.Seeker:
		{
			syvelinIGui3dEveRowSeekerProController cnt = msTest.create_rowSeeker (node.data.name);
			Seeker seeker = node.data as Seeker;

			seeker.onValueChangeCallback = delegate(Base sender, EChanger eChanger) {
				
				Seeker model = (node.data as Seeker);
				switch(eChanger)
				{
				case EChanger.Model:
					m_eve.DispatchNodeValue( sender );
					cnt.isFeedbackBarVisible = true;
					break;
				case EChanger.Eve:
					cnt.isFeedbackBarVisible = false;
					if( model.value == ESeekerValue.NextStop)
					{
						cnt.SetValue(SeekerValue.nextStop);
					}
					else if( model.value == ESeekerValue.PrevStop)
					{
						cnt.SetValue(SeekerValue.prevStop);
					}
					else if( model.value == ESeekerValue.NextPlay)
					{
						cnt.SetValue(SeekerValue.nextPlay);
					}
					else if( model.value == ESeekerValue.PrevPlay)
					{
						cnt.SetValue(SeekerValue.prevPlay);
					}
					break;
				default:
					break;
				}
				
			};
			
			// Only the play states are written back: choosing nextPlay sets NextPlay and prevPlay
			// sets PrevPlay, while nextStop and prevStop from the control change nothing on the
			// node.
			cnt.onValueChangeCallback += delegate(syvelinIGui3dEveRowSeekerProController sender, SeekerValue value) {
				
				if( value == SeekerValue.nextPlay )
					seeker.SetValue( ESeekerValue.NextPlay );
				if( value == SeekerValue.prevPlay )
					seeker.SetValue( ESeekerValue.PrevPlay );
				
			};
			
			// The initial display is set from the separate next and prev sub-nodes, so up to two
			// SetValue calls run and the prev state is applied last.
			if( seeker.next.value == 0)
			{
				cnt.SetValue(SeekerValue.nextStop);
			}
			else if( seeker.next.value == 1)
			{
				cnt.SetValue(SeekerValue.nextPlay);
			}
			
			if( seeker.prev.value == 0)
			{
				cnt.SetValue(SeekerValue.prevStop);
			}
			else if( seeker.prev.value == 1)
			{
				cnt.SetValue(SeekerValue.prevPlay);
			}

			
			item = cnt;
			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			
			item = cnt;

			item.item.size = new Vector3(rowList.item.size.x , item.item.size.y, item.item.size.z);
			item.text.text = node.data.name;
			item.text.Update();

			if (node.children.Count>0) {
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
			
			break;
		}
		
		// Shutter row, whose control uses integers: Close is 1, Stop is 2, Open is 3.
		case EType.Shutter:
		{
			syvelinIGui3dEveRowShutterProController cnt = msTest.create_rowShutter (node.data.name);
			Shutter shutter = node.data as Shutter;
			if (shutter.isWaitingResponse)
				cnt.isFeedbackBarVisible = true;
			
			shutter.onValueChangeCallback = delegate(Base sender, EChanger eChanger) {
				
				Shutter model = (node.data as Shutter);
				switch(eChanger)
				{
				case EChanger.Model:
					m_eve.DispatchNodeValue( sender );
					cnt.isFeedbackBarVisible = true;
					break;
				case EChanger.Eve:
					cnt.isFeedbackBarVisible = false;
					if( model.value == EShutterValue.Close)
					{
						cnt.SetValue ( 1 );
					}
					else if( model.value == EShutterValue.Open )
					{
						cnt.SetValue ( 3 );
					}
					else if( model.value == EShutterValue.Stop )
					{
						cnt.SetValue ( 2 );
					}
					break;
				default:
					break;
				}
				
			};
			
			item = cnt;
			if( shutter.value == EShutterValue.Close)
			{
				cnt.SetValue ( 1 );
			}
			else if( shutter.value == EShutterValue.Open )
			{
				cnt.SetValue ( 3 );
			}
			else if( shutter.value == EShutterValue.Stop )
			{
				cnt.SetValue ( 2 );
			}
			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			
			item = cnt;

			item.item.size = new Vector3(rowList.item.size.x , item.item.size.y, item.item.size.z);
					item.text.text = node.data.name;
					item.text.Update();

			if (node.children.Count>0) {
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
			
			// Reverse of the mapping above, e.g. the control reporting 3 sets EShutterValue.Open;
			// any other integer is ignored.
			cnt.onValueChangeCallback = delegate(syvelinIGui3dEveRowShutterProController sender) {
				
				int val = sender.GetValue ();
				if (val == 1) {
					shutter.SetValue (EShutterValue.Close);
				} else if (val == 2) {
					shutter.SetValue (EShutterValue.Stop);
				} else if (val == 3) {
					shutter.SetValue (EShutterValue.Open);
				}
				
			};
			
			break;
		}
		
		// Slider row with a fixed range of 0 to 1; the node's value is pushed into the slider when
		// the row is built and on each Eve update.
		case EType.Slider:
		{
			syvelinIGui3dEveRowSliderProController cnt = msTest.create_rowSlider (node.data.name);
			Slider slider = node.data as Slider;
			if (slider.isWaitingResponse)
				cnt.isFeedbackBarVisible = true;
			
			slider.onValueChangeCallback = delegate(Base sender, EChanger eChanger) {
				
				Slider model = (node.data as Slider);
				switch(eChanger)
				{
				case EChanger.Model:
					m_eve.DispatchNodeValue( sender );
					cnt.isFeedbackBarVisible = true;
					break;
				case EChanger.Eve:
					cnt.isFeedbackBarVisible = false;
					cnt.slider.SetValue( model.value );
					break;
				default:
					break;
				}
				
			};
			
			cnt.slider.min = 0;
			cnt.slider.max = 1.0f;
			cnt.slider.SetValue( slider.value );
			
			// The node is written only when the handle is released, so dragging sends a single
			// value rather than one per movement.
			cnt.slider.handler.onUpCallback = new syvelinGui3dButtonProEvent(delegate(syvelinIGui3dButtonProController sender) {
				
				slider.SetValue( cnt.slider.value );
				
			});
			
			item = cnt;
			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			
			item = cnt;

			item.item.size = new Vector3(rowList.item.size.x , item.item.size.y, item.item.size.z);
					item.text.text = node.data.name;
					item.text.Update();

			
			
			if (node.children.Count>0) {
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
			
			break;
		}
		
		// Switch row: the control's bool is stored as byte 1 or 0, and node values 0 and 1 map
		// back to false and true.
		case EType.Switch:
		{
			syvelinIGui3dEveRowSwitchProController cnt = msTest.create_rowSwitch (node.data.name);
			cnt.baseItemRow.overflowScale = new Vector3(0.8f,1.0f);
			Switch switchGraph = node.data as Switch;
			if (switchGraph.isWaitingResponse)
				cnt.isFeedbackBarVisible = true;
			
			switchGraph.onValueChangeCallback = delegate(Base sender, EChanger eChanger) {
				
				Switch model = (node.data as Switch);
				switch(eChanger)
				{
				case EChanger.Model:
					m_eve.DispatchNodeValue( sender );
					cnt.isFeedbackBarVisible = true;
					break;
				case EChanger.Eve:
					cnt.isFeedbackBarVisible = false;
					if( model.value==0)
					{
						cnt.SetValue(false);
					}
					else if( model.value==1)
					{
						cnt.SetValue(true);
					}
					break;
				default:
					break;
				}
				
			};
			
			item = cnt;
			if( switchGraph.value == 0)
			{
				cnt.SetValue(false);
			}
			else if( switchGraph.value == 1)
			{
				cnt.SetValue(true);
			}
			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			
			item = cnt;

			item.item.size = new Vector3(rowList.item.size.x , item.item.size.y, item.item.size.z);
					item.text.text = node.data.name;
					item.text.Update();

			if (node.children.Count>0) {
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
			
			cnt.onValueChangeCallback = delegate(syvelinIGui3dEveRowSwitchProController sender) {
				
				bool val = sender.GetValue();
				if (val) {
					switchGraph.SetValue ((byte)1);
				} else {
					switchGraph.SetValue ((byte)0);
				}
				
			};
			
			break;
		}
		
		// Thermostat row built on the tuner control with one digit; when msUtility.UseFahrenheit
		// is set, min and max are passed through msUtility.temperatureUnit and the suffix is °F,
		// otherwise they are used as is with °C.
		case EType.Thermostat:
		{
			Thermostat thermostat = node.data as Thermostat;

			syvelinIGui3dEveRowTunerProController cnt;

			if(msUtility.UseFahrenheit){
				cnt = msTest.create_rowTuner(node.data.name,msUtility.temperatureUnit(thermostat.min),msUtility.temperatureUnit(thermostat.max),thermostat.step,1,"°F");
			}else{
				cnt = msTest.create_rowTuner(node.data.name,thermostat.min,thermostat.max,thermostat.step,1,"°C");
			}

			if (thermostat.isWaitingResponse)
				cnt.isFeedbackBarVisible = true;
			
			thermostat.onValueChangeCallback = delegate(Base sender, EChanger eChanger) {
				
				Thermostat model = (node.data as Thermostat);
				switch(eChanger)
				{
				case EChanger.Model:
					m_eve.DispatchNodeValue( sender );
					cnt.isFeedbackBarVisible = true;
					break;
				case EChanger.Eve:
					cnt.isFeedbackBarVisible = false;
					if(msUtility.UseFahrenheit){
						// The displayed text is the msUtility.RoundWithStep result with 6 as its
						// last argument, followed by the unit suffix, applied to the converted
						// value in Fahrenheit mode.
						cnt.SetValue (msUtility.RoundWithStep(msUtility.temperatureUnit(model.value), model.step,6) + "°F");
					}else{
						cnt.SetValue (msUtility.RoundWithStep(model.value, model.step,6) + "°C");
					}
					
					break;
				default:
					break;
				}
				
			};
			
			item = cnt;


			if(msUtility.UseFahrenheit){
				cnt.SetValue (msUtility.RoundWithStep(msUtility.temperatureUnit(thermostat.value), thermostat.step,6) + "°F");
			}else{
				cnt.SetValue (msUtility.RoundWithStep(thermostat.value, thermostat.step,6) + "°C");
			}


			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			
			item = cnt;

			item.item.size = new Vector3(rowList.item.size.x , item.item.size.y, item.item.size.z);
					item.text.text = node.data.name;
					item.text.Update();

			if (node.children.Count>0) {
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
			
			// The tuner's value is passed straight to the node, with no unit conversion in this
			// handler.
			cnt.onValueChangeCallback += delegate(syvelinIGui3dEveRowTunerProController sender) {
				thermostat.SetValue (sender.GetValue ());
			};
			
			break;
		}
		
		// Generic tuner whose range, step, digit count and suffix all come from the node; the text
		// is the RoundWithStep result plus the suffix.
		case EType.Tuner:
		{
			syvelinIGui3dEveRowTunerProController cnt;
			Tuner tuner = node.data as Tuner;
			cnt = msTest.create_rowTuner(node.data.name,tuner.min,tuner.max,tuner.step,tuner.digits,tuner.suffix);
			
			if (tuner.isWaitingResponse)
				cnt.isFeedbackBarVisible = true;
			
			tuner.onValueChangeCallback = delegate(Base sender, EChanger eChanger) {
				
				Tuner model = (node.data as Tuner);
				switch(eChanger)
				{
				case EChanger.Model:
					m_eve.DispatchNodeValue( sender );
					cnt.isFeedbackBarVisible = true;
					break;
				case EChanger.Eve:
					cnt.isFeedbackBarVisible = false;
					
					cnt.SetValue (msUtility.RoundWithStep(model.value, model.step,model.digits) + model.suffix);
					break;
				default:
					break;
				}
				
			};
			
			item = cnt;

			cnt.SetValue(msUtility.RoundWithStep(tuner.value, tuner.step,tuner.digits) + tuner.suffix);
			

			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			
			item = cnt;

			item.item.size = new Vector3(rowList.item.size.x , item.item.size.y, item.item.size.z);
					item.text.text = node.data.name;
					item.text.Update();

			if (node.children.Count>0) {
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
			
			cnt.onValueChangeCallback += delegate(syvelinIGui3dEveRowTunerProController sender) {
				tuner.SetValue (sender.GetValue ());
			};
			
			break;
		}
		
		// Chronothermostat row: the row toggle reflects mode (0 is off), and a separate popup
		// edits the temperature schedule.
		case EType.TimedThermostat:
		{
			syvelinIGui3dEveChronothermostatRowProController cnt = msTest.create_ChronotermostatRow (node.data.name);
			syvelinIGui3dEveChronothermostatProController ChronothermostatPopUp=null;
			// Clears the shared popup field for this row; it is set again only when this row's
			// popup is opened.
			popup = null;
			TimedThermostat chronothermostat = node.data as TimedThermostat;
			cnt.text.text = chronothermostat.name;
			if (chronothermostat.isWaitingResponse)
				cnt.isFeedbackBarVisible = true;
			
			chronothermostat.onValueChangeCallback = delegate(Base sender, EChanger eChanger) {
				
				TimedThermostat model = (node.data as TimedThermostat);
				switch(eChanger)
				{
				case EChanger.Model:
					m_eve.DispatchNodeValue( sender );
					cnt.isFeedbackBarVisible = true;
					break;
				case EChanger.Eve:
					cnt.isFeedbackBarVisible = false;
					// Any non-zero mode turns the row on here, while the initial setup below only
					// handles 0 and 1.
					if( model.mode==0)
					{
						cnt.setValue(false);
					}
					else
					{
						cnt.setValue(true);
					}
					break;
				default:
					break;
				}
				
			};
			
			// Toggling the row writes mode 1 or 0 into the node.
			cnt.onValueChangeCallback += delegate(syvelinIGui3dEveChronothermostatRowProController sender) {
				if( sender.getValue() )
					chronothermostat.SetValue( (byte)1 );
				else
					chronothermostat.SetValue( (byte)0 );
				
			};

			if( chronothermostat.mode==0)
			{
				cnt.setValue(false);
			}
			else if( chronothermostat.mode==1)
			{
				cnt.setValue(true);
			}
			
			// Opening the popup builds it from scratch each time: header from menuIcon, an editor
			// one row shorter than the popup and shifted one row down, with range, step, mode and
			// temperatures copied from the node.
			cnt.onChronothermostatPopUpClick += delegate(syvelinIGui3dEveChronothermostatRowProController sender) {
				
				popup = msTest.create_popUp();
				popup.iconTexture = m_resources.GetTexture2D(menuIcon.srcId);
				popup.iconColor = new UnityEngine.Color32(menuIcon.color.r, menuIcon.color.g, menuIcon.color.b, menuIcon.color.a);
				popup.iconTextureOffset = new Vector2(menuIcon.textureTransform.offset[0], menuIcon.textureTransform.offset[1]);
				popup.iconTextureSize = new Vector2(menuIcon.textureTransform.size[0], menuIcon.textureTransform.size[1]);
				popup.title = chronothermostat.name;
				ChronothermostatPopUp = msTest.create_eveChronothermostat(popup.title);
				// Size and position both subtract one row height so the editor sits below the
				// popup's title row; z is offset by -0.001.
				ChronothermostatPopUp.item.size = new Vector3(popup.item.size.x,popup.item.size.y - msUtility.CalculateHeightRow(0) );
				ChronothermostatPopUp.item.transform.localPosition = new Vector3(popup.item.transform.localPosition.x,popup.item.transform.localPosition.y - msUtility.CalculateHeightRow(0),popup.item.transform.localPosition.z -0.001f);
				
				popup.list.AddItem(ChronothermostatPopUp);
				
				ChronothermostatPopUp.valueMin = chronothermostat.min;
				ChronothermostatPopUp.valueMax = chronothermostat.max;
				ChronothermostatPopUp.valueStep = chronothermostat.step;
				
				if( chronothermostat.mode==0)
				{
					ChronothermostatPopUp.SetValue(false);
				}
				else if( chronothermostat.mode==1)
				{
					ChronothermostatPopUp.SetValue(true);
				}
				ChronothermostatPopUp.SetValue(chronothermostat.temperatures);
				Gui.System.ShowLayerPopUp( popup );
				// On close, the editor's callbacks are dropped, the local reference is nulled, and
				// the row toggle is resynced with the node's current mode.
				popup.onClosePopUp = delegate(syvelinIGui3dEvePopUpProController s) {
					ChronothermostatPopUp.onTemperatureChangeCallback = null;
					ChronothermostatPopUp.onTemperaturesChangeCallback = null;
					ChronothermostatPopUp.onStateChangeCallback = null;
					ChronothermostatPopUp=null;
					if( chronothermostat.mode==0)
					{
						cnt.setValue(false);
					}
					else if( chronothermostat.mode==1)
					{
						cnt.setValue(true);
					}
				};

				// The popup's state switch sets the same mode byte as the row toggle.
				ChronothermostatPopUp.onStateChangeCallback = delegate(syvelinIGui3dEveChronothermostatProController sende) {
					if( sende.GetStateValue() )
						chronothermostat.SetValue( (byte)1 );
					else
						chronothermostat.SetValue( (byte)0 );
				};

				// A single-slot edit sends day, hour and temperature to the node, while the
				// handler below replaces the whole temperature set.
				ChronothermostatPopUp.onTemperatureChangeCallback = delegate(syvelinIGui3dEveChronothermostatProController send ,int day,int hour,float value) {
					chronothermostat.SetValue( day, hour, value );
				};

				ChronothermostatPopUp.onTemperaturesChangeCallback = delegate(syvelinIGui3dEveChronothermostatProController sen) {
					chronothermostat.SetValue( sen.GetTemperaturesValue() );
				};
				
				// Replaces the row's node callback while the popup is open: local changes are
				// dispatched without the feedback bar, and remote ones update the editor. From
				// then on, the row toggle is only resynced when the popup closes.
				chronothermostat.onValueChangeCallback = delegate(Base senders, EChanger eChanger) {
				
					TimedThermostat model = (node.data as TimedThermostat);
					switch(eChanger)
					{
						case EChanger.Model:
							m_eve.DispatchNodeValue( senders );
						break;
						case EChanger.Eve:
							// The popup may already be closed, in which case remote updates are
							// ignored here.
							if( ChronothermostatPopUp != null)
							{
						      ChronothermostatPopUp.SetValue(model.temperatures);
							if( model.mode==0)
							{
								ChronothermostatPopUp.SetValue(false);
							}
							else
							{
								ChronothermostatPopUp.SetValue(true);
							}
							}
						break;
			        }
				};
			};
			
			item = cnt;

			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			
			item = cnt;
			
			if (node.children.Count>0) {
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
			
			break;
		}
		
		// RGB light row: a switch, a brightness control and a button that opens a colour popup
		// with 12 preset slots.
		case EType.RGBLight:
		{
			syvelinIGui3dEveRGBRowProController cnt;

			RGBLight rgb = node.data as RGBLight;
			
			// Tracks whether this row's popup is closed, so brightness changes from the row are
			// ignored while the popup is open.
			bool popUpisClose = true;
			
			syvelinIGui3dEveRGBProController rgbPopUp=null;
			popup = null;
			
			cnt = msTest.create_RGBRow(node.data.name);
			
			cnt.text.text = rgb.name;
			cnt.setColor(syvelinMathUtility.ColorFromUint32(rgb.value));
			
			// Switching on sets full white with alpha 1, and switching off sets all channels to 0,
			// both packed through ColorUint32FromColor.
			cnt.onSwitchChangeValue += delegate(syvelinIGui3dEveRGBRowProController sender) {
				if (cnt.SwitchValue) {
					rgb.SetValue(syvelinMathUtility.ColorUint32FromColor(new Color(1f, 1f, 1f, 1f)));
				} else {
					rgb.SetValue(syvelinMathUtility.ColorUint32FromColor(new Color(0f, 0f, 0f, 0f)));
				}
			};
			
			// The popup is rebuilt on each click, with the same header and layout as the
			// chronothermostat popup.
			cnt.onColorPopUpClick += delegate(syvelinIGui3dEveRGBRowProController sender) {
				popUpisClose = false;
				popup = msTest.create_popUp();
				popup.iconTexture = m_resources.GetTexture2D(menuIcon.srcId);
				popup.iconColor = new UnityEngine.Color32(menuIcon.color.r, menuIcon.color.g, menuIcon.color.b, menuIcon.color.a);
				popup.iconTextureOffset = new Vector2(menuIcon.textureTransform.offset[0], menuIcon.textureTransform.offset[1]);
				popup.iconTextureSize = new Vector2(menuIcon.textureTransform.size[0], menuIcon.textureTransform.size[1]);
				popup.title = rgb.name;
				rgbPopUp = msTest.create_color (popup.title);
				rgbPopUp.item.size = new Vector3(popup.item.size.x,popup.item.size.y - msUtility.CalculateHeightRow(0) );
				rgbPopUp.item.transform.localPosition = new Vector3(popup.item.transform.localPosition.x,popup.item.transform.localPosition.y - msUtility.CalculateHeightRow(0),popup.item.transform.localPosition.z -0.001f);
				
				popup.list.AddItem(rgbPopUp);
				rgbPopUp.SetColor(syvelinMathUtility.ColorFromUint32(rgb.value));
				// The presets belong to the node's scene, not the node, so every RGB row in that
				// scene shares them.
				List<ColorPreset> presets = rgb.scene.colorPresets;
				// Closing detaches every preset's callback and marks the popup closed, which
				// re-enables brightness writes from the row.
				popup.onClosePopUp = delegate(syvelinIGui3dEvePopUpProController s) {
					foreach( ColorPreset preset in presets )
					{
						preset.onValueChangeCallback = null;
					}
					rgbPopUp=null;
					popUpisClose=true;
					
				};
				
				// Preset slots are filled in list order, so the first preset goes to slot 0.
				int i = 0;
				foreach( ColorPreset preset in presets )
				{
					rgbPopUp.SetPresetColor (i, syvelinMathUtility.ColorFromUint32 (preset.value));
					++i;
				}
				// Saving a preset keeps the chosen hue and saturation but takes brightness from
				// that preset button's shadeAlpha, then stores the result in presets[id].
				rgbPopUp.onColorPresetChangeCallback += new syvelinGui3dEveColorProPresetEvent(delegate(syvelinIGui3dEveRGBProController senderss, int id, Color color) {
					HSBColor hsbColor = new HSBColor( color );
					hsbColor.b = senderss.GetPresetButton(id).shadeAlpha ;
					presets[id].SetValue (syvelinMathUtility.ColorUint32FromColor(hsbColor.ToColor()));
				});
				
				// Releasing the picker and clicking a preset both set the light to that colour.
				rgbPopUp.onMouseUpCallback += new syvelinGui3dEveColorUpEvent(delegate(syvelinIGui3dEveRGBProController sendersss, Color color) {
					rgb.SetValue (syvelinMathUtility.ColorUint32FromColor(color));
				});
				
				rgbPopUp.onColorPresetClickCallback += new syvelinGui3dEveColorProPresetEvent(delegate(syvelinIGui3dEveRGBProController senderss, int id, Color color) {
					rgb.SetValue (syvelinMathUtility.ColorUint32FromColor(color));
				});
				
				// Wires exactly presets[0] through presets[11], so the scene must supply at least
				// 12 presets.
				for (int j=0; j<12; ++j) {
					presets[j].onValueChangeCallback = delegate(Base senders, EChanger eChanger) {
					switch(eChanger)
					{
							case EChanger.Model:
								m_eve.DispatchNodeValue( senders );
							 break;
							case EChanger.Eve:
					// Remote preset updates are routed by reference: "10001" goes to slot 0,
					// "10005" to slot 4, up to "10012" for slot 11; other references are ignored.
					switch (senders.reference) {
					case "10001":
						rgbPopUp.SetPresetColor (0, syvelinMathUtility.ColorFromUint32 ((senders as ColorPreset).value));
						break;
					case "10002":
						rgbPopUp.SetPresetColor (1, syvelinMathUtility.ColorFromUint32 ((senders as ColorPreset).value));
						break;
					case "10003":
						rgbPopUp.SetPresetColor (2, syvelinMathUtility.ColorFromUint32 ((senders as ColorPreset).value));
						break;
					case "10004":
						rgbPopUp.SetPresetColor (3, syvelinMathUtility.ColorFromUint32 ((senders as ColorPreset).value));
						break;
					case "10005":
						rgbPopUp.SetPresetColor (4, syvelinMathUtility.ColorFromUint32 ((senders as ColorPreset).value));
						break;
					case "10006":
						rgbPopUp.SetPresetColor (5, syvelinMathUtility.ColorFromUint32 ((senders as ColorPreset).value));
						break;
					case "10007":
						rgbPopUp.SetPresetColor (6, syvelinMathUtility.ColorFromUint32 ((senders as ColorPreset).value));
						break;
					case "10008":
						rgbPopUp.SetPresetColor (7, syvelinMathUtility.ColorFromUint32 ((senders as ColorPreset).value));
						break;
					case "10009":
						rgbPopUp.SetPresetColor (8, syvelinMathUtility.ColorFromUint32 ((senders as ColorPreset).value));
						break;
					case "10010":
						rgbPopUp.SetPresetColor (9, syvelinMathUtility.ColorFromUint32 ((senders as ColorPreset).value));
						break;
					case "10011":
						rgbPopUp.SetPresetColor (10, syvelinMathUtility.ColorFromUint32 ((senders as ColorPreset).value));
						break;
					case "10012":
						rgbPopUp.SetPresetColor (11, syvelinMathUtility.ColorFromUint32 ((senders as ColorPreset).value));
						break;
					}
							 break;
						}
					};
				}
				
				Gui.System.ShowLayerPopUp (popup);
			};
			
			// Brightness from the row is sent only while no popup is open.
			cnt.onBrightnessValueChange += delegate(syvelinIGui3dEveRGBRowProController senderBr) {
				if (popUpisClose)
					rgb.SetValue (syvelinMathUtility.ColorUint32FromColor (senderBr.getBrightness ()));
			};
			
			// A remote update recolours the row and, if the popup is open, the picker as well.
			rgb.onValueChangeCallback = delegate(Base sender, EChanger eChanger) {
				
				RGBLight model = (node.data as RGBLight);
				switch(eChanger)
				{
				case EChanger.Model:
					m_eve.DispatchNodeValue( sender );
					cnt.isFeedbackBarVisible = true;
					break;
				case EChanger.Eve:
					cnt.isFeedbackBarVisible = false;
					cnt.setColor(syvelinMathUtility.ColorFromUint32(model.value));
					
					if (rgbPopUp!=null){
						rgbPopUp.SetColor (syvelinMathUtility.ColorFromUint32(model.value));
					}
					break;
				default:
					break;
				}
			};
			
			item = cnt;

			if (rowBkgColorA) {
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorA; 
					rowBkgColorA=false;
				}
				else{
					item.item.mesh.color = Gui.System.skin.eveBackgroundColorB; 
					rowBkgColorA=true;
				}
			
			item = cnt;
			
			if (node.children.Count>0) {
				cnt.isArrowSubMenuVisible = true;
				cnt.baseItemRow.onClickedCallback += delegate 
				{
					_onClickedCallback(item, node);
				};
			}
			
			break;
		}
		// IP camera tile showing a texture from MediaStreamManager for the node's URL, with a
		// black background that does not advance the row alternation.
		case EType.IPCamera:

			IPCamera ipcamera = node.data as IPCamera;
			syvelinIGui3dEveIPCameraProController cnt2;
			cnt2 = msTest.create_IPCamera(node.data.name);

			ipcamera.onValueChangeCallback = delegate(Base sender, EChanger eChanger) {
				switch (eChanger) {
				case EChanger.Model:
					m_eve.DispatchNodeValue (sender);
					break;
				case EChanger.Eve:
					Debug.Log(ipcamera.url);
					break;
				}
			};

			// The control is passed along with the URL, and the returned texture is set on the
			// control right away.
			Texture2D img = MediaStreamManager.GetTexture (ipcamera.url, cnt2);

			cnt2.setImage (img);
			cnt2.Update ();

			item = cnt2;
			item.item.mesh.color = UnityEngine.Color.black;
		break;
		
		// Tab bar icon with an idle texture and a selected texture whose id is srcId plus
		// "_selected"; both use the same size, offset and colour, and the icon ID is -1.
		case EType.TabBar:
		{
			Base b = node.data;
			string tabBarLabel = b.name;
			Icon icon = b.icons[0];
			Texture2D idle = m_resources.GetTexture2D(icon.srcId);
			Texture2D select = m_resources.GetTexture2D(icon.srcId+"_selected");
			
			syvelinIGui3dEveIconProController _icon = msTest.create_Icon( node.data.name, idle, new Vector2(icon.textureTransform.size[0], icon.textureTransform.size[1]), new Vector2(icon.textureTransform.offset[0], icon.textureTransform.offset[1]), new UnityEngine.Color32(icon.color.r, icon.color.g, icon.color.b, icon.color.a),
			                                             select, new Vector2(icon.textureTransform.size[0], icon.textureTransform.size[1]), new Vector2(icon.textureTransform.offset[0], icon.textureTransform.offset[1]), new UnityEngine.Color32(icon.color.r, icon.color.g, icon.color.b, icon.color.a), -1 );
			item = _icon;

			_icon.text.text = b.name;
						_icon.text.Update();
			
			// Width follows the tab list, and height is 1.9 row heights.
			_icon.item.size = new Vector3(tabList.item.size.x,msUtility.CalculateHeightRow(0) * 1.9f,tabList.item.size.z);
			
			// A tab with no children cannot be selected.
			if (node.children.Count<=0){
				_icon.isSelectable=false;
			}
			
			// Every click is forwarded, even on the tab that is already active.
			item.item.selectionCallbacks.onClickedCallback += new syvelinSelectionCallbacks.syvelinOnClickedCallback( delegate (syvelinSelectionManager.SelectionData oData) {
				
				_onClickedCallback( _icon, node );
				
			} );
			
			break;
		}
		// Main bar icon built like a tab icon, but numbered with the running iconID.
		case EType.MainBar:
		{
			Base b = node.data;
			string tabBarLabel = b.name;
			Icon icon = b.icons[0];
			Texture2D idle = m_resources.GetTexture2D(icon.srcId);
			Texture2D select = m_resources.GetTexture2D(icon.srcId+"_selected");
			
			syvelinIGui3dEveIconProController _icon = msTest.create_Icon( node.data.name, idle, new Vector2(icon.textureTransform.size[0], icon.textureTransform.size[1]), new Vector2(icon.textureTransform.offset[0], icon.textureTransform.offset[1]), new UnityEngine.Color32(icon.color.r, icon.color.g, icon.color.b, icon.color.a),
			                                             select, new Vector2(icon.textureTransform.size[0], icon.textureTransform.size[1]), new Vector2(icon.textureTransform.offset[0], icon.textureTransform.offset[1]), new UnityEngine.Color32(icon.color.r, icon.color.g, icon.color.b, icon.color.a), iconID );
			iconID++;
			item = _icon;
			_icon.text.text = b.name;
			_icon.text.Update ();
			
			if (node.children.Count<=0){
				_icon.isSelectable=false;
			}

			item.item.selectionCallbacks.onClickedCallback += new syvelinSelectionCallbacks.syvelinOnClickedCallback( delegate (syvelinSelectionManager.SelectionData oData) {	
				// Repeated clicks on the icon already recorded in mainList.lastIconClicked are
				// ignored; for example, clicking icon 2 twice fires onClickedCallback only once.
				if(mainList.lastIconClicked!=_icon.iconID){
					mainList.lastIconClicked = _icon.iconID;
					_onClickedCallback( _icon, node );
				}
			} );
			
			break;
		}
		}
		
		// Null for any type without a case, which buildMainList, buildTabList and buildRowList
		// skip.
		return item;
	}

	/// <summary>
	/// Tears down everything PopulateList created: the lookup map, any open popup, the three lists
	/// and prevModel. The next PopulateList then recreates the lists from scratch.
	/// </summary>
	public void Clean(){
		InitDictionary ();
		// The popup layer is hidden before its object is destroyed.
		if (popup != null) {
			Gui.System.HideLayerPopUp ();
			GameObject.Destroy(popup.item.gameObject);
			popup=null;
		}

		if (mainList!=null)
			GameObject.Destroy (mainList.item.gameObject);
        if (tabList!=null)
			GameObject.Destroy (tabList.item.gameObject);
		if (rowList!=null)
			GameObject.Destroy (rowList.item.gameObject);

		// Nulling the fields makes PopulateList take its creation path again.
		mainList = null;
		tabList = null;
		rowList = null;
		prevModel = null;

		// Media streams are cleaned last, after the camera tiles' lists are destroyed.
		MediaStreamManager.Clean ();
	}

	/// <summary>
	/// Adds only the MainBar children's controls to the main list, then refreshes it once.
	/// </summary>
	private void buildMainList(Tree<syvelin.Eden.SceneGraph.Base> model, ResourcesManager m_resources)
	{
		for (int id = 0; id < model.children.Count; ++id) {

			Tree<syvelin.Eden.SceneGraph.Base> tab = model.children[id];

			syvelinIGui3dBaseController component   = CreateGfxComponent(tab, m_resources);

			// In case it was impossible to create the item, skip this creation
			// Probably is a skipped graph node
			if( (component!=null) &&  (tab.data.eType == EType.MainBar ) )
			{
				mainList.AddItem(component);
			}
		}
		mainList.Update();
	}

	/// <summary>
	/// Same as buildMainList but keeps TabBar children, and does not call Update on the tab list.
	/// </summary>
	private void buildTabList(Tree<syvelin.Eden.SceneGraph.Base> model, ResourcesManager m_resources)
	{
		for (int id = 0; id < model.children.Count; ++id) {
			
			Tree<syvelin.Eden.SceneGraph.Base> tab = model.children[id];
			
			syvelinIGui3dBaseController component   = CreateGfxComponent(tab, m_resources);
			
			// In case it was impossible to create the item, skip this creation
			// Probably is a skipped graph node
			if( (component!=null) &&  (tab.data.eType == EType.TabBar ) )
			{
				tabList.AddItem(component);
			}
		}

	}

	/// <summary>
	/// Builds one row per child that is not a bar, appending in child order so the alternating
	/// colours follow that order.
	/// </summary>
	private void buildRowList (Tree<syvelin.Eden.SceneGraph.Base> model, ResourcesManager m_resources)
	{
		// Detaches the scene's preset listeners first, so handlers left by an earlier RGB popup
		// stop updating its controls.
		List<ColorPreset> presets = model.data.scene.colorPresets;
		if (presets != null) {
			for (int j=0; j<presets.Count; ++j) {
				presets [j].onValueChangeCallback = null;
			}
		}
		
		for (int id = 0; id < model.children.Count; ++id) {
			
			Tree<syvelin.Eden.SceneGraph.Base> tab = model.children[id];
			
			if(tab.data.eType != EType.TabBar && tab.data.eType != EType.MainBar){
				syvelinIGui3dBaseController component   = CreateGfxComponent(tab, m_resources);
				
				// In case it was impossible to create the item, skip this creation
				// Probably is a skipped graph node
				if( component!=null)
				{
					rowList.AddItem(component);
					
				}
			}
			
		}
		rowList.Update();
	}

	/// <summary>
	/// Rebuilds the view of node's parent instead of building one control, so the whole list
	/// containing node is redrawn.
	/// </summary>
	private void buildSingleComponent (Tree<syvelin.Eden.SceneGraph.Base> node, ResourcesManager m_resources)
	{
		PopulateList(node.parent, m_resources);
	}
}
