/// <summary>
/// Two bar-graph orientations backed by int, with Horizontal at zero.
/// </summary>
public enum EBarGraphOrientation : int
{
	Horizontal = 0,
	Vertical
}
