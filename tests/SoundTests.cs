/*
 * Records the trace of music and sound calls while events play, pause, resume and stop music and
 * play and stop sounds, then compares the trace line by line.
 */
using System.Linq;
using Xunit;
using static Game;

// Music through the Bgm stand-in, and the sounds events play
public class SoundTests
{
	[Fact]
	public void MusicPlaysPausesResumesAndStopsAtItsVolume()
	{
		string[] trace = traced(() =>
		{
			// Volume 3 plays at 0.60 and, below, 2 at 0.40: a fifth for each step.
			start(obj("Radio", state("On", ev("On Creation", change("SetGameGlobal", "3", "", "gamestategamemusicvolume") + change("PlayMusic", "title.mp3"))
					+ ev("NavigateLeft", change("PauseMusic")) + ev("NavigateRight", change("ResumeMusic")) + ev("NavigateDown", change("StopMusic")))),
				room("Hall", at("Radio", 0, 0)));
			foreach (string input in new string[] { "Left", "Right", "Down" })
				frame(input);
		});
		// any music already playing stops first
		Assert.Equal(new string[] { "play title.mp3 0.60 loop", "pause title.mp3 0.60 loop", "resume title.mp3 0.60 loop", "stop title.mp3 0.60 loop" }, trace.SkipWhile(line => !line.StartsWith("play")));
	}

	[Fact]
	public void EventsPlayTheirSoundsAndStopAllLoopingSoundsStopsTheLoopingOnes()
	{
		string[] trace = traced(() =>
		{
			start(obj("Box", state("On", ev("On Creation", change("SetGameGlobal", "2", "", "gamestategamesfxvolume"))
					+ ev("NavigateUp", "", "sound=\"hum\"") + ev("NavigateDown", "", "sound=\"beep\"") + ev("NavigateLeft", change("StopAllLoopingSounds")))),
				room("Hall", at("Box", 0, 0)), "",
				"<SoundList><Sound name=\"hum\" filename=\"Fx_load01.wav\" loop=\"true\" /><Sound name=\"beep\" filename=\"Fx_load02.wav\" /></SoundList>");
			// The second Left adds no line: only hum loops, and it has already stopped.
			foreach (string input in new string[] { "Up", "Down", "Left", "", "Left" })
				frame(input);
		});
		// beep does not loop, so StopAllLoopingSounds leaves it alone.
		Assert.Equal(new string[] { "play Fx_load01.wav 0.40 loop", "play Fx_load02.wav 0.40", "stop Fx_load01.wav 0.40 loop" }, trace);
	}
}
