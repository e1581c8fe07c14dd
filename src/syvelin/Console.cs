/*
 * Writes lines to standard output under one lock and flushes after each.
 */
namespace syvelin
{
	public static class Console
	{
		private static readonly object m_lock = new object();

		public static void WriteLine(object value)
		{
			lock(m_lock)
			{
				System.Console.Out.WriteLine(value);
				System.Console.Out.Flush();
			}
		}
	}
}
