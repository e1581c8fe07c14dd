/*
 * Connects a scene controller to the EVE client and rebuilds a vertical icon menu whenever the
 * client reports the scene as ready. Init must run first: it adds the client component and
 * subscribes the info, error, loading and ready handlers. onSceneReady releases earlier textures
 * and the earlier menu and then calls demo. demo turns the scene's source images into named
 * textures and creates one button per direct child of the scene root that has an icon, textured
 * through its first icon's srcId. The ResourcesManager is shared state: demo fills it, and both
 * onSceneReady and Term empty it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using syvelin.Eden.SceneGraph;
using syvelin.Eden.TcpClientEve;

namespace syvelin.Unity
{
	public class EveSceneController : IEveSceneController
	{
		MonoBehaviour				m_mono;
		IEveClientController 		m_eve;
		ResourcesManager			m_resources = new ResourcesManager();
		syvelinIGui3dMenuProController	m_menu;
		
		// -------------------------------------
		public EveSceneController()
		{
		}
		public void Init(MonoBehaviour oBehaviour)
		{
			m_mono	= oBehaviour;
			
			// create EVE
			m_eve	= m_mono.gameObject.AddComponent<EveClient>().syvelinController;
			m_eve.syncDb	= true;
			m_eve.onInfoCallback 			+= onInfo;
			m_eve.onErrorCallback			+= onError;
			m_eve.onSceneReadyCallback		+= onSceneReady;
			m_eve.onSceneLoadingCallback	+= onSceneLoading;
		}
		public void Term()
		{
			try
			{
				m_resources.DestroyAllResources();
			}
			catch(Exception e)
			{
				Console.WriteLine(e);
			}
		}
		
		// callbacks (EVE)
		// ---------------
		void onInfo(IEveClientController sender, string strInfo)
		{
			Console.WriteLine("Info:" + strInfo);
		}
		void onError(IEveClientController sender, string strInfo)
		{
			Console.WriteLine("Error:" + strInfo);
		}
		void onSceneReady(IEveClientController sender)
		{
			// End runs even when demo fails, because the exception is caught and logged before it.
			Profiler.Begin("Build Scene", true);
			try
			{
				m_resources.DestroyAllResources();
				if(m_menu != null) { GameObject.Destroy(m_menu.item.gameObject); m_menu = null; }
				demo();
			}
			catch(Exception e)
			{
				Console.WriteLine(e);
			}
			Profiler.End(true);
		}
		void onSceneLoading(IEveClientController sender, IDownloadConfiguration iDonwload)
		{
			// Truncates to a whole percent: 0.456 prints as 45.
			Console.WriteLine("Loading " + (int)(iDonwload.percentage * 100) + " %");
		}
		
		// -------------------------------------
		void demo()
		{
			Tree<Base>		oNode;
			Scene			oScene;
			
			try
			{
				oNode	= m_eve.scene;
				oScene	= (oNode.data as Scene);
				
				if (oScene.isGuiMapStyle)
					Console.WriteLine("Map Interface");
				else
					Console.WriteLine("List Interface");
				
				// Each image may give two textures, keyed by its id and by the id plus
				// "_selected"; button icons find theirs through srcId, so that value must match an
				// image id.
				foreach(KeyValuePair<string, SourceImage> each in oScene.images)
				{
					if(each.Value.data!=null)
						m_resources.CreateTexture2D(each.Value.id, each.Value.data);
					if(each.Value.dataSelected!=null)
						m_resources.CreateTexture2D(each.Value.id + "_selected", each.Value.dataSelected);
				}
				
				// Menu and button width as a fraction of the canvas width: 120 over 1200 gives
				// 0.1, so buttons are 0.1 square and the menu is 0.1 wide by 2.0 tall.
				float						fTitleBarThickness	= (float)oScene.mainBarWidth / (float)oScene.canvas.w;
				List<Tree<Base>>			oChildren			= oNode.children;
				syvelinIGui3dMenuProController 	oMenu				= m_menu = Factory.CreateMenu(this.m_mono.transform, false);
				
				oMenu.titleBar.item.isActive		= true;
				oMenu.label							= "eVe";
				oMenu.itemPixelHeight				= 150;
				oMenu.scrollBar.item.isActive		= true;
				oMenu.scrollBar.orientation			= EScrollBarOrientation.LeftVertical;
				oMenu.horizontal					= false;
				oMenu.item.size						= new Vector3(fTitleBarThickness, 2.0f);
				oMenu.item.AlignToScreen(syvelinAlignUtility.EMode.TopLeft);
				
				for(int i=0; i<oChildren.Count; i++)
				{
					Base							oModel;
					Icon							oModelIcon;
					syvelinIGui3dButtonProController	oButton;
					
					oModel						= oChildren[i].data;
					// An element with no icons gets no button; the remaining buttons and the menu
					// Update still run.
					if(oModel.icons.Count == 0) continue;
					oModelIcon					= oModel.icons[0];
					
					oButton						= syvelin.Unity.Gui.System.CreateButton();
					oButton.text.text			= oModel.name;
					oButton.item.mesh.texture	= m_resources.GetTexture2D(oModelIcon.srcId);
					oButton.item.mesh.textureSize
												= new Vector2(
													oModelIcon.textureTransform.size[0], 
													oModelIcon.textureTransform.size[1]
												);
					oButton.item.mesh.textureOffset
												= new Vector2(
													oModelIcon.textureTransform.offset[0], 
													oModelIcon.textureTransform.offset[1]
												);
					oButton.item.size			= new Vector3(fTitleBarThickness, fTitleBarThickness);
					oButton.Update();
					oButton.onDownCallback
												+= delegate(
													syvelinIGui3dButtonProController sender
												)
												{
												};
					oMenu.AddItem(oButton);
				}
				
				// Keeps the menu pinned top-left whenever the screen changes.
				oMenu.item.onScreenChangedCallback
												= delegate(float w, float h)
												{
													Vector3		s	= syvelin.Unity.Gui.System.mainCamera.worldViewDelta;
													
													oMenu.item.AlignToScreen(syvelinAlignUtility.EMode.TopLeft);
												};
				oMenu.Update();
			}
			catch(Exception e)
			{
				Console.WriteLine(e);
			}
		}
	}
}
