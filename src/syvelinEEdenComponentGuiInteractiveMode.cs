/// <summary>
/// Interactive modes, with Never at zero as the default, then Always and Logic.
/// </summary>
public enum syvelinEEdenComponentGuiInteractiveMode : int
{
	Never = 0,
	Always,
	Logic
};
