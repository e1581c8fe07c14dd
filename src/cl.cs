/// <summary>
/// Declares an empty internal class with no members or base class.
/// </summary>
internal class cl {}
