/// <summary>
/// Defines a seeker row with previous and next buttons. SetValue takes one SeekerValue, while
/// GetValue returns all of them as an array, or a single one chosen by a nextButton flag.
/// </summary>
public interface syvelinIGui3dEveRowSeekerProController : syvelinIGui3dBaseController
{
  bool isFeedbackBarVisible { get; set; }
  bool isArrowSubMenuVisible { get; set; }
  syvelinGui3dEveRowSeekerProEvent onStartAnimationCallback { get; set; }
  syvelinGui3dEveRowSeekerProEvent onValueChangeCallback { get; set; }
  syvelinGui3dEveRowProController baseItemRow { get; }
  syvelinIGui3dButtonProController buttonPrev { get; }
  syvelinIGui3dButtonProController buttonNext { get; }
  void SetValue(SeekerValue value);
  SeekerValue[] GetValue();
  SeekerValue GetValue(bool nextButton);
}
