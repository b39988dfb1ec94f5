using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using PSSRockBoshers;
using Xunit;

// J1: the program's start on the stand-in, with test.GE
public class StartTests
{
	[Fact]
	public async Task MainSkipsTheLoaderEntersDefaultAndEndsOnQuitApp()
	{
		string trace = Path.Combine(Game.Documents, "start.trace");
		File.Delete(trace);
		Environment.SetEnvironmentVariable("PSM_TRACE", trace);
		// a touch held through the loading frames, released to skip the wait; then Down to "quit" and Cross to select it
		Console.SetIn(new StringReader(string.Concat(Enumerable.Repeat("touch=480,272\n", 40)) + "\n\n\nDown\n\nCross\n"));
		Task main = Task.Run(() => AppMain.Main(new string[0]));
		bool ended = main == await Task.WhenAny(main, Task.Delay(TimeSpan.FromSeconds(30)));
		Environment.SetEnvironmentVariable("PSM_TRACE", null);

		Assert.True(ended, "Main did not return");
		string[] lines = File.ReadAllLines(trace);
		Assert.StartsWith("frame 0 start_tape.png", lines[0]);
		int room = Array.FindIndex(lines, l => l.Contains("title_bg.png 160,32,640,480 menu_start_sel.png 416,256,128,32 menu_quit.png 416,304,128,32"));
		int quit = Array.FindIndex(lines, l => l.Contains("menu_start.png 416,256,128,32 menu_quit_sel.png 416,304,128,32"));
		Assert.True(room > 0 && quit > room);
		Assert.Equal("play select.wav 1.00", lines[lines.Length - 2]);
	}
}
