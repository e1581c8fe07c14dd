/// <summary>
/// Four directions plus unknow, which is the zero default.
/// </summary>
public enum msGesture
{
	unknow = 0,
	up,
	down,
	left,
	rigth
};
