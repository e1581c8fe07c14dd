/// <summary>
/// Defines a border shaped by a radius, a step count and an int corners mask.
/// </summary>
public interface syvelinIGui3dLineBorderProController : syvelinIGui3dBaseController
{
  float radius { get; set; }
  int steps { get; set; }
  int cornersMask { get; set; }
  void Update();
}
