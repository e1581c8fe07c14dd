/*
 * Exception carrying an EError code that also prefixes its message: Failed with "no data" gives
 * "Failed: no data".
 */
using System;

namespace syvelin
{
	public enum EError
	{
		None,
		Failed,
		NotImplemented
	}

	public class syvelinException : Exception
	{
		private EError m_error;

		public syvelinException(EError eError, string message) : base(eError + ": " + message)
		{
			m_error = eError;
		}

		public EError error { get { return m_error; } }
	}
}
