/// <summary>
/// Three title-bar modes: Normal at zero, then Back and Edit.
/// </summary>
public enum ELogin2TitelBarMode : int
{
	Normal = 0,
	Back,
	Edit
}
