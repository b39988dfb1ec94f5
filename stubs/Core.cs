// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core): not the SDK, only what PSSRockBoshers calls.
// The trace file named by the environment variable PSM_TRACE is how a person sees the screen and hears the sound here.
using System;
using System.IO;

namespace Sce.PlayStation.Core
{
	public static class Trace
	{
		private static string m_Path = null;
		private static StreamWriter m_Writer = null;

		public static void write(string line)
		{
			string path = System.Environment.GetEnvironmentVariable("PSM_TRACE");
			if (string.IsNullOrEmpty(path))
				return;
			lock (typeof(Trace))
			{
				if (path != m_Path)
				{
					if (null != m_Writer)
						m_Writer.Dispose();
					m_Writer = new StreamWriter(path, true);
					m_Writer.AutoFlush = true;
					m_Path = path;
				}
				m_Writer.WriteLine(line);
			}
		}
	}
}
