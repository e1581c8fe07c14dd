/// <summary>
/// Defines a row wrapping a read-only slider, with row flags, Update and a value-change callback.
/// </summary>
public interface syvelinIGui3dEveRowSliderProController : syvelinIGui3dBaseController
{
  void Update();
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  syvelinGui3dEveRowSliderProEvent onValueChangeCallback { get; set; }
  syvelinIGui3dSliderProController slider { get; }
  syvelinGui3dEveRowProController baseItemRow { get; }
}
