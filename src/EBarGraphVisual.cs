/// <summary>
/// Bar-graph visual styles numbered from 1, so zero names no member.
/// </summary>
public enum EBarGraphVisual : int
{
	Square = 1,
	SquareIncrease,
	SquareDecrease,
	Circle
}
