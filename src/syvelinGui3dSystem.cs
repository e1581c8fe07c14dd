using UnityEngine;

//
//  Factories of the 3d widgets on the gui of syvelin.Unity.Gui.System
//
public class syvelinGui3dSystem
{
	// pixels that the pointer moves before a drag starts
	public static Vector2 pixelTollerance = new Vector2(10f, 10f);

	public static syvelinIGui3dSkinPro skin { get { return syvelin.Unity.Gui.System.skin; } }

	public static syvelinGui3dOrthogonalCamera mainCamera { get { return syvelin.Unity.Gui.System.mainCamera; } }

	public static void Init(MonoBehaviour behaviour)
	{
		if (syvelin.Unity.Gui.System.mainCamera == null)
		{
			syvelin.Unity.Gui.System.Init(behaviour, 60, false, syvelinEGui3dSkinPro.Eve);
		}
	}

	public static syvelinGui3dButtonPro Create3dButtonPro()
	{
		return create<syvelinGui3dButtonPro>("button");
	}

	// the older 3d widgets and the shared values they read
	public static Color backgroundColor { get { return skin.backgroundColor; } }
	public static Color backgroundColorWidget { get { return skin.itemBackgroundColor; } }
	public static Color modalRegionColor { get { return new Color(0f, 0f, 0f, 0.6f); } }
	public static Color fontColor { get { return skin.textColor; } }
	public static float fontSize = 0.2f;
	public static float fadeTime { get { return skin.showFadeTime; } }
	public static float cornerRadiusWidget = 0.05f;
	public static int cornerResolutionWidget = 4;
	public static Texture2D colorMapTexture { get { return skin.colorMapTexture; } }
	public static Material materialRgbaUV { get { return m_materialRgbaUV; } }

	private static Material m_materialRgbaUV;

	/// <summary>
	/// Builds the resources that the older widgets share (the rgba uv material)
	/// </summary>
	public static void BuildSharedResources()
	{
		m_materialRgbaUV = new Material(skin.rgbaUvMaterial);
	}

	public static syvelinIGui3dButtonProController CreateButton()
	{
		return syvelin.Unity.Gui.System.CreateButton();
	}

	public static syvelinGui3dButton Create3dButton()
	{
		return create<syvelinGui3dButton>("button");
	}

	/// <summary>
	/// List of items; bCursor shows the cursor behind the selected item
	/// </summary>
	public static syvelinGui3dList Create3dList(bool bCursor)
	{
		syvelinGui3dList _list = create<syvelinGui3dList>("list");
		_list.syvelinIGui3dListController.cursorEnabled = bCursor;
		return _list;
	}

	public static syvelinGui3dText Create3dText()
	{
		return create<syvelinGui3dText>("text");
	}

	public static syvelinGui3dSlider Create3dSlider()
	{
		return create<syvelinGui3dSlider>("slider");
	}

	public static syvelinGui3dChart Create3dChart()
	{
		return create<syvelinGui3dChart>("chart");
	}

	public static syvelinGui3dBarGraph Create3dBarGraph()
	{
		return create<syvelinGui3dBarGraph>("barGraph");
	}

	public static syvelinGui3dBar Create3dBar()
	{
		return create<syvelinGui3dBar>("bar");
	}

	public static syvelinGui3dBackground Create3dBackground()
	{
		return create<syvelinGui3dBackground>("background");
	}

	public static syvelinIGui3dLogin2Item Create3dLogin2Item()
	{
		return create<syvelinGui3dLogin2Item>("login2Item");
	}

	public static syvelinGui3dLogin2ItemView Create3dLogin2ItemView()
	{
		return create<syvelinGui3dLogin2ItemView>("login2ItemView");
	}

	/// <summary>
	/// Shows a modal region under the item that takes the clicks beside it; a click on the region
	/// hides it (bCloseOnClick) and calls onClose
	/// </summary>
	public static void ShowModalRegionUnder(syvelinIGui3dItem oItem, bool bCloseOnClick, bool bAnimated, System.Action onClose)
	{
		syvelinGui3dBackground _region = Create3dBackground();
		_region.name = "modalRegion";
		syvelinIGui3dItem _item = _region.syvelinController.item;
		_item.mesh.color = modalRegionColor;
		_item.size = new Vector3(mainCamera.worldViewDelta.x, mainCamera.worldViewDelta.y, 0f);
		_item.transform.position = new Vector3(mainCamera.worldViewMin.x, mainCamera.worldViewMax.y, oItem.transform.position.z + 0.01f);
		_item.layer = oItem.layer;
		_item.selectionCallbacks.onClickedCallback += (oData) =>
		{
			if (!bCloseOnClick)
			{
				return;
			}
			GameObject.Destroy(_region.gameObject);
			if (onClose != null) onClose();
		};
		_item.Show(true, bAnimated);
	}

	private static T create<T>(string name) where T : MonoBehaviour
	{
		GameObject _object = syvelin.Unity.Gui.System.CreateObject();
		_object.name = name;
		return _object.AddComponent<T>();
	}
}
