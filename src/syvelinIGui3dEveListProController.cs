/// <summary>
/// Pairs a settable list and icon with a read-only title, a bar height and a back callback.
/// </summary>
public interface syvelinIGui3dEveListProController : syvelinIGui3dBaseController
{
  syvelinIGui3dListProController list { get; set; }
  syvelinGui3dMesh icon { get; set; }
  syvelinIGui3dMeshText title { get; }
  syvelinGui3dEveBackBarProEvent onBackCallback { get; set; }
  float barHeight { get; }
}
