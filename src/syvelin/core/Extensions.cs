namespace syvelin.core.Extensions
{
	// Callers import this namespace; none of them calls an extension from it yet.
	public static class Extensions
	{
	}
}
