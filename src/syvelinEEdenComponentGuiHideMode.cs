/// <summary>
/// Hide modes, with Never at zero as the default, then Always and Logic.
/// </summary>
public enum syvelinEEdenComponentGuiHideMode : int
{
	Never = 0,
	Always,
	Logic
};
