// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Audio): players keep their volume, loop and playing
// state and play nothing aloud; each play, stop, pause and resume is written to the trace with the file name and volume.
using System;
using System.Globalization;
using System.IO;

namespace Sce.PlayStation.Core.Audio
{
	public enum SoundStatus { Stopped, Playing }

	public class SoundPlayer : IDisposable
	{
		private string m_FileName;
		public float Volume { get; set; }
		public bool Loop { get; set; }
		public SoundStatus Status { get; private set; }

		internal SoundPlayer(string fileName)
		{
			m_FileName = fileName;
			Volume = 1.0f;
		}

		internal void trace(string what, bool playing)
		{
			Status = playing ? SoundStatus.Playing : SoundStatus.Stopped;
			Trace.write(what + " " + m_FileName + " " + Volume.ToString("0.00", CultureInfo.InvariantCulture) + (Loop ? " loop" : ""));
		}

		public void Play() { trace("play", true); }
		public void Stop() { trace("stop", false); }
		public void Dispose() { }
	}

	public class BgmPlayer : SoundPlayer
	{
		internal BgmPlayer(string fileName) : base(fileName)
		{
		}

		public void Pause() { trace("pause", false); }
		public void Resume() { trace("resume", true); }
	}

	public class Sound : IDisposable
	{
		private string m_FileName;

		public Sound(string fileName)
		{
			if (!File.Exists(fileName))
				throw new FileNotFoundException("no sound file", fileName);
			m_FileName = Path.GetFileName(fileName);
		}

		public SoundPlayer CreatePlayer() { return new SoundPlayer(m_FileName); }
		public void Dispose() { }
	}

	public class Bgm : IDisposable
	{
		private string m_FileName;

		public Bgm(string fileName)
		{
			if (!File.Exists(fileName))
				throw new FileNotFoundException("no music file", fileName);
			m_FileName = Path.GetFileName(fileName);
		}

		public BgmPlayer CreatePlayer() { return new BgmPlayer(m_FileName); }
		public void Dispose() { }
	}
}
