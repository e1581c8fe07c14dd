/// <summary>
/// Two chart orientations backed by int, with Horizontal at zero.
/// </summary>
public enum EChartOrientation : int
{
	Horizontal = 0,
	Vertical
}
