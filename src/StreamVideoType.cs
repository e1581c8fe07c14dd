/// <summary>
/// Internal stream-type enum with a single member at zero.
/// </summary>
enum StreamVideoType{
	Mjepeg
}
