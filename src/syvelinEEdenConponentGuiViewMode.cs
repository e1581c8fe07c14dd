/// <summary>
/// View modes; Widget is -1, so Classic keeps zero as the default.
/// </summary>
public enum syvelinEEdenConponentGuiViewMode : int
{
	Widget = -1,
	Classic = 0,
	Modal,
	TextOnly,
	Hidden,
	KeepOpened,
	ClassicWithText
}
