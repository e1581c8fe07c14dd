/// <summary>
/// Exposes a read-only slider paired with a settable integer sliderID.
/// </summary>
public interface syvelinIGui3dEveChronothermostatSliderProController : syvelinIGui3dBaseController
{
  syvelinIGui3dSliderProController Slider { get; }
  int sliderID { get; set; }
}
