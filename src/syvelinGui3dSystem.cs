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

	private static T create<T>(string name) where T : MonoBehaviour
	{
		GameObject _object = syvelin.Unity.Gui.System.CreateObject();
		_object.name = name;
		return _object.AddComponent<T>();
	}
}
