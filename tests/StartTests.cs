using System;
using Xunit;

// The program's start on the stand-in, with test.GE (run once, by the Game fixture)
public class StartTests
{
	[Fact]
	public void MainSkipsTheLoaderEntersDefaultAndEndsOnQuitApp()
	{
		string[] lines = Game.StartTrace;
		Assert.True(Game.MainEnded, "Main did not return");
		// The first frame already shows start_tape.png.
		Assert.StartsWith("frame 0 start_tape.png", lines[0]);
		int room = Array.FindIndex(lines, l => l.Contains("title_bg.png 160,32,640,480@0,0 menu_start_sel.png 416,256,128,32@0,0 menu_quit.png 416,304,128,32@0,0"));
		int quit = Array.FindIndex(lines, l => l.Contains("menu_start.png 416,256,128,32@0,0 menu_quit_sel.png 416,304,128,32@0,0"));
		Assert.True(room > 0 && quit > room);
		// The quit choice plays select.wav at 1.00 just before the trace ends.
		Assert.Equal("play select.wav 1.00", lines[lines.Length - 2]);
	}
}
