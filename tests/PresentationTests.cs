/*
 * Renders rooms and pattern-matches the drawn quads, each written as texture name, screen x, y,
 * width and height, then texture u, v. Screen positions are room positions doubled plus 160, 32.
 * The tests check visibility changes, animation frames and the digits drawn by ShowNumber and
 * ShowTimer.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game;

// Visibility, animation speed and forced frames, and the digits of ShowNumber and ShowTimer
public class PresentationTests
{
	/// <summary>
	/// The spaces on both sides keep one texture name from matching inside another.
	/// </summary>
	static int count(string frame, string texture)
	{
		return Regex.Matches(frame, " " + Regex.Escape(texture) + " ").Count;
	}

	// the texture parts (u) of each quad of the texture, left to right
	static string digits(string frame, int y)
	{
		// Sorts the matches by screen x and divides u by 8 to give each glyph's index.
		return string.Join(" ", Regex.Matches(frame, @"digits\.png (\d+)," + y + @",16,16@(\d+),0").Cast<Match>()
			.OrderBy(m => int.Parse(m.Groups[1].Value)).Select(m => int.Parse(m.Groups[2].Value) / 8));
	}

	[Fact]
	public void SetVisibleHidesAndShowsThisObjectOrEveryObjectOfANamedType()
	{
		// Lamps name no sprite and are drawn with wall.png; Up hides both Lamps, Down shows them
		// again, and Left with no name hides only the Switch.
		start(obj("Lamp", state("Lit", "")) + obj("Switch", state("On", ev("NavigateUp", change("SetVisible", "0", "", "Lamp"))
				+ ev("NavigateDown", change("SetVisible", "1", "", "Lamp")) + ev("NavigateLeft", change("SetVisible", "0")), "", "exit")),
			room("Hall", at("Lamp", 0, 0) + at("Lamp", 32, 0) + at("Switch", 64, 0)));
		int[] seen = new int[8];
		seen[0] = count(render(), "wall.png");
		frame("Up");
		seen[1] = count(render(), "wall.png");
		frame("Down");
		seen[2] = count(render(), "wall.png");
		seen[3] = count(render(), "exit.png");
		frame("Left");
		seen[4] = count(render(), "wall.png");
		seen[5] = count(render(), "exit.png");
		Assert.Equal(new int[] { 2, 0, 2, 1, 2, 0 }, seen.Take(6));
	}

	[Fact]
	public void ShowNumberAndShowTimerDrawTheDigitsOfTheValueTheyName()
	{
		start(obj("Score", state("Show", ev("On Creation", change("SetGameGlobal", "1234", "", "gamestategamecounter1")), "updatefunction=\"ShowNumber\" updatedata1=\"gamestategamecounter1\"", "digits"), "data3=\"5\"")
			+ obj("Level", state("Show", ev("On Creation", change("SetLevelGlobal", "3", "56", "gamestatelevelcounter2")), "updatefunction=\"ShowNumber\" updatedata1=\"gamestatelevelcounter2\" updatedata2=\"3\"", "digits"), "data3=\"2\"")
			+ obj("Lives", state("Show", "", "updatefunction=\"ShowNumber\" updatedata1=\"Box\" updatedata2=\"2\"", "digits"), "data3=\"3\"")
			+ obj("Box", state("Sit", ""), "data2=\"7\"")
			+ obj("Clock", state("Show", "", "updatefunction=\"ShowTimer\" updatedata1=\"gamestateleveltime\"", "digits")),
			room("Hud", at("Score", 0, 0) + at("Level", 0, 20) + at("Lives", 0, 40) + at("Box", 200, 200) + at("Clock", 0, 60)));
		// 100 frames is 3.3 seconds, so the Clock shows 00, glyph 10, then 03; Score pads 1234 to
		// data3's five digits, Level shows level 3's counter 56, and Lives shows the Box's
		// register 2.
		frames(3 * 30 + 10);
		string frame = render();
		Assert.Equal(new string[] { "0 1 2 3 4", "5 6", "0 0 7", "0 0 10 0 3" }, new string[] { digits(frame, 32), digits(frame, 72), digits(frame, 112), digits(frame, 152) });
	}

	[Fact]
	public void AnimationSpeedAndForcedFramesChooseTheFrameDrawn()
	{
		start(obj("Flag", state("Wave", ev("On Creation", change("SetAnimationSpeed", "30", "0")), "", "enemy"))
			+ obj("Star", state("Still", ev("Bogus", change("ForceSpriteFrame", "1")), "", "enemy")),
			room("Yard", at("Flag", 0, 0) + at("Star", 100, 0)));
		string[] flag = new string[4], star = new string[4];
		for (int i = 0; i < 4; i++)
		{
			frame();
			string drawn = render();
			flag[i] = Regex.Match(drawn, @"enemy\.png 160,32,32,32@(\d+),0").Groups[1].Value;
			star[i] = Regex.Match(drawn, @"enemy\.png 360,32,32,32@(\d+),0").Groups[1].Value;
		}
		// Speed 30 moves the Flag on a frame at each 1/30 s step, alternating u 16 and 0, while
		// the forced Star stays on frame 1.
		Assert.Equal(new string[] { "16", "0", "16", "0" }, flag);
		Assert.Equal(new string[] { "16", "16", "16", "16" }, star);
	}
}
