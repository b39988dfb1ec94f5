/*
 * Sends pad, stick and touch lines through frame and reads GameState's input flags: each row of
 * the input table, the pressed and released edges between frames, and how touch reaches an
 * object's conditions.
 */
using PSSRockBoshers.GameData;
using Xunit;
using static Game;

// Pad buttons, sticks and touch through app.cs's input table and GameInput
public class InputTests
{
	/// <summary>
	/// Runs one frame with the line as its input and returns the flag bits that frame produced.
	/// </summary>
	static int input(string line)
	{
		frame(line);
		return GameState.getInstance().Input;
	}

	[Fact]
	public void EveryRowOfTheInputTableReachesItsFlag()
	{
		start(obj("Idle", state("Wait", "")), room("Pad", at("Idle", 0, 0)));
		Assert.Equal(2 | 8, input("Left Up"));
		Assert.Equal(4 | 16, input("Right Down"));
		// Stick values of 0.6 set the same flags as the pad, while exactly 0.5 on every axis sets
		// none.
		Assert.Equal(2 | 8, input("lx=-0.6 ly=-0.6"));
		Assert.Equal(4 | 16, input("lx=0.6 ly=0.6"));
		Assert.Equal(0, input("lx=0.5 ly=-0.5 rx=-0.5 ry=0.5"));
		Assert.Equal(128 | 512, input("rx=-0.6 ry=-0.6"));
		Assert.Equal(256 | 1024, input("rx=0.6 ry=0.6"));
		Assert.Equal((int)(GameState.EInputFlags.eInputFlagPause | GameState.EInputFlags.eInputFlagSkipDialog | GameState.EInputFlags.eInputFlagItemSelected), input("Start Cross"));
		Assert.Equal(32768 | 65536, input("R L"));
		// These four buttons map to no flag.
		Assert.Equal(0, input("Square Circle Triangle Select"));
	}

	[Fact]
	public void PressedAndReleasedAreEdgesBetweenFrames()
	{
		start(obj("Idle", state("Wait", "")), room("Pad", at("Idle", 0, 0)), "Left");
		// Left was held in start's frame, so only Up's bit 8 is pressed; dropping Left next
		// releases bit 2, and the still-held Up is not pressed again.
		frame("Left Up");
		Assert.Equal(new int[] { 8, 0 }, new int[] { GameState.getInstance().InputPressed, GameState.getInstance().InputReleased });
		frame("Up");
		Assert.Equal(new int[] { 0, 2 }, new int[] { GameState.getInstance().InputPressed, GameState.getInstance().InputReleased });
	}

	[Fact]
	public void TouchIsReadOnceAConditionAsksAndCountsOnlyOverTheObject()
	{
		// the object covers frame-buffer pixels 360-392 x 232-264 (320x240 doubled, offset by 160,32)
		start(obj("Button", state("Up", ev("OnTouchDown", change("Update Data Register 2", "1", "", "", "inc=\"true\""))
				+ ev("NavigateSelected", change("Update Data Register 3", "1", "", "", "inc=\"true\"")))),
			room("Pad", at("Button", 100, 100)), "touch=370,240");
		// The touch in start's frame does not count.
		Assert.Equal(0, data("Button", 2));
		frame("touch=370,240");
		Assert.Equal(1, data("Button", 2));
		frame("touch=370,240");
		// A held touch counts once, and NavigateSelected has not fired while the touch is still
		// held.
		Assert.Equal(new float[] { 1, 0 }, new float[] { data("Button", 2), data("Button", 3) });
		frame();
		// Lifting the touch fires NavigateSelected.
		Assert.Equal(1, data("Button", 3));
		frames(2, "touch=300,240");
		frame();
		// A touch at x 300 lies outside 360 to 392, so neither its press nor its release counts.
		Assert.Equal(new float[] { 1, 1 }, new float[] { data("Button", 2), data("Button", 3) });
	}
}
