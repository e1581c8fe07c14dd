/// <summary>
/// Four chart kinds backed by int, with Column at zero.
/// </summary>
public enum EChartType : int
{
	Column = 0,
	AreaLine,
	Line,
	MixedLine
}
