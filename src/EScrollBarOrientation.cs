/// <summary>
/// Four scroll-bar placements, with RightVertical at zero as the default.
/// </summary>
public enum EScrollBarOrientation : int
{
	RightVertical = 0,
	LeftVertical,
	BottomHorizontal,
	TopHorizontal
}
