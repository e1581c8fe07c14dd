/// <summary>
/// Four seek choices, each pairing previous or next with play or stop.
/// </summary>
public enum SeekerValue : int
{
	prevPlay,
	prevStop,
	nextPlay,
	nextStop
}
