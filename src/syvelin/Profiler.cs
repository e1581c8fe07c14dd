/*
 * Times nested sections: Begin pushes a started stopwatch and End pops the latest, so calls must
 * pair last in, first out. A lock guards the shared stack. End with nothing open returns quietly,
 * and it prints milliseconds only when both its flag and the sample's enabled flag are set.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace syvelin
{
	public static class Profiler
	{
		private class Sample
		{
			public string		name;
			public bool			enabled;
			public Stopwatch	watch;
		}

		private static readonly Stack<Sample> m_samples = new Stack<Sample>();

		public static void Begin(string name, bool bEnabled)
		{
			lock(m_samples)
			{
				m_samples.Push(new Sample { name = name, enabled = bEnabled, watch = Stopwatch.StartNew() });
			}
		}

		public static void End(bool bPrint)
		{
			Sample _sample;
			lock(m_samples)
			{
				if(m_samples.Count == 0) return;
				_sample = m_samples.Pop();
			}
			_sample.watch.Stop();
			if(bPrint && _sample.enabled)
			{
				Console.WriteLine("Profiler " + _sample.name + ": " + _sample.watch.Elapsed.TotalMilliseconds.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + " ms");
			}
		}
	}
}
