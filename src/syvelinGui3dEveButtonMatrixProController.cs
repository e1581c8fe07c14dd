//
//  Eve button matrix: xCount by yCount preset buttons laid out in a grid over the item, the first row on top
//
public class syvelinGui3dEveButtonMatrixProController : syvelinGui3dButtonMatrixProController<syvelinIGui3dEveButtonPresetProController>, syvelinIGui3dEveButtonMatrixProController
{
	public syvelinGui3dEveButtonMatrixProController() : base(() => syvelin.Unity.Gui.System.CreateObject().AddComponent<syvelinGui3dEveButtonPresetPro>().syvelinController) { }
}
