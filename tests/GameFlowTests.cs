/*
 * Checks pausing, edge-triggered navigation and the level, game-over, game-complete and game-mode
 * flags, naming pad buttons in the lines passed to frame. The inc helper adds one to a register
 * each time an event fires, so a register counts the frames its event fired on.
 */
using PSSRockBoshers.GameData;
using Xunit;
using static Game;

// Menu navigation, pause, and the game flow flags
public class GameFlowTests
{
	static string inc(string register)
	{
		return change("Update Data Register " + register, "1", "", "", "inc=\"true\"");
	}

	[Fact]
	public void PauseStopsLevelTimeAndEveryStateButTheDontPauseOnes()
	{
		// Both Menu states have dontpause, so Menu keeps handling Start while paused; Walker moves
		// a pixel a frame and has no dontpause.
		start(obj("Menu", state("Running", ev("NavigatePause", change("SetPaused", "1") + change("State", "Paused")), "dontpause=\"true\"")
				+ state("Paused", ev("NavigatePause", change("SetPaused", "0") + change("State", "Running")) + ev("IsPaused", inc("2")), "dontpause=\"true\""))
			+ obj("Walker", state("Walk", ev("IsPaused", inc("2")), "updatefunction=\"HorzMove\""), "data4=\"1\""),
			room("Level", at("Menu", 0, 0) + at("Walker", 0, 100)));
		frames(9);
		// Walker is at 10 after ten frames; it still moves in this pausing frame, to 11.
		frame("Start");
		float time = GameState.getInstance().LevelTime;
		frames(10);
		// The paused Walker's own IsPaused never fires, while Menu counts all 10 paused frames.
		Assert.Equal(new object[] { 11, time, 10.0f, 0.0f }, new object[] { find("Walker").X, GameState.getInstance().LevelTime, data("Menu", 2), data("Walker", 2) });
		// The unpausing frame still runs as paused, so Walker moves only in the 10 frames after
		// it, from 11 to 21, and the level time grows by 10 frame times, compared to 4 places.
		frame("Start");
		frames(10);
		Assert.Equal(new object[] { 21, 10.0f }, new object[] { find("Walker").X, data("Menu", 2) });
		Assert.Equal(time + 10 * kFrameTime, GameState.getInstance().LevelTime, 4);
	}

	[Fact]
	public void NavigationFiresOnTheEdgeOfItsButtonAlone()
	{
		start(obj("Cursor", state("Blink", ev("NavigateUp", inc("2")) + ev("NavigateDown", inc("3")) + ev("NavigateLeft", inc("4")) + ev("NavigateRight", inc("5"))
				+ ev("NavigateSelected", inc("6")) + ev("SkipDialog", inc("7")))),
			room("Menu", at("Cursor", 0, 0)));
		// Left fires while Up is still held because it is the only new press, but Down and Right
		// pressed on one frame fire neither; Cross held over two frames counts once for both
		// NavigateSelected and SkipDialog.
		foreach (string input in new string[] { "Up", "Up", "Up Left", "", "Down Right", "", "Cross", "Cross", "" })
			frame(input);
		Assert.Equal(new float[] { 1, 0, 1, 0, 1, 1 }, new float[] { data("Cursor", 2), data("Cursor", 3), data("Cursor", 4), data("Cursor", 5), data("Cursor", 6), data("Cursor", 7) });
	}

	[Fact]
	public void FlowFlagsSetByChangesAreSeenByTheirConditions()
	{
		start(obj("Judge", state("Rule", ev("Bogus", change("SetLevelComplete", "1") + change("SetGameOver", "1") + change("SetGameComplete", "1") + change("SetGameMode", "4"), "singleshot=\"true\"")
				+ ev("NavigateDown", change("SetLevelComplete", "0") + change("SetGameOver", "0") + change("SetGameComplete", "0") + change("SetGameMode", "0"))
				+ ev("LevelComplete", inc("2")) + ev("GameOver", inc("3")) + ev("GameComplete", inc("4")) + ev("GameMode", inc("5"), "data1=\"4\"") + ev("GameMode", inc("6"), "data1=\"3\""))),
			room("Court", at("Judge", 0, 0)));
		frame();
		frame("Down");
		frames(3);
		// Each flag's condition counted on two frames before the Down frame cleared the flags, and
		// the GameMode event asking for 3 never matched the 4 that was set.
		Assert.Equal(new float[] { 2, 2, 2, 2, 0 }, new float[] { data("Judge", 2), data("Judge", 3), data("Judge", 4), data("Judge", 5), data("Judge", 6) });
	}
}
