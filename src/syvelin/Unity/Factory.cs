using UnityEngine;

namespace syvelin.Unity
{
	//
	//  Widgets made under a parent transform
	//
	public static class Factory
	{
		/// <summary>A menu under parent, drawing through a crop camera of its own when bViewPort</summary>
		public static syvelinIGui3dMenuProController CreateMenu(Transform parent, bool bViewPort)
		{
			GameObject _object = Gui.System.CreateObject();
			_object.name = "menu";
			_object.transform.parent = parent;
			syvelinIGui3dMenuProController _menu = _object.AddComponent<syvelinGui3dMenuPro>().syvelinController;
			if (bViewPort) _menu.CreateViewPort();
			return _menu;
		}
	}
}
