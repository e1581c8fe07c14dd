/// <summary>
/// Commands: click, four directions and four function slots; unknow is zero.
/// </summary>
public enum msNavigatorCommand
{
	unknow = 0,
	click,
	up,
	down,
	left,
	rigth,
	function0,
	function1,
	function2,
	function3
};
