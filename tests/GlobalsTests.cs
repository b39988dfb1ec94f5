/*
 * Sets every named game and level global through SetGameGlobal and SetLevelGlobal, then reads them
 * back through GameState's getters and through checker objects whose single-shot events count into
 * registers. The name and getter arrays run in the same order, so gameNames[i] pairs with
 * gameValues[i], and levelNames with levelValues likewise. The last test checks that
 * SetBestLevelTimeIfBetter keeps the best time and how IsLevelTimerWorse follows it.
 */
using System;
using System.Linq;
using PSSRockBoshers.GameData;
using Xunit;
using static Game;

// Game and level globals, their conditions, and the best level times
public class GlobalsTests
{
	/// <summary>
	/// The single GameState instance, taken when the class is initialised so the getter arrays
	/// below can bind to its methods.
	/// </summary>
	static GameState game = GameState.getInstance();

	static string inc(string register)
	{
		return change("Update Data Register " + register, "1", "", "", "inc=\"true\"");
	}

	/// <summary>
	/// Each name is prefixed with gamestategame to form the global's name in a change.
	/// </summary>
	static readonly string[] gameNames = { "1stplaythrough", "finished", "sfxvolume", "musicvolume", "rocketammo", "laserammo", "pistolammo", "zombiemineammo",
		"selectedweaponindex", "counter1", "counter2", "counter3", "counter4", "counter5", "counter6", "counter7", "counter8", "counter9", "counter10" };

	/// <summary>
	/// Getters in the order of gameNames, compared with them position by position.
	/// </summary>
	static readonly Func<int>[] gameValues = { game.getFirstPlayThrough, game.getCompletedGame, game.getSFXVolume, game.getMusicVolume, game.getRocketAmmo,
		game.getLaserAmmo, game.getPistolAmmo, game.getZombieMineAmmo, game.getSelectedWeaponIndex, game.getGameCounter1, game.getGameCounter2,
		game.getGameCounter3, game.getGameCounter4, game.getGameCounter5, game.getGameCounter6, game.getGameCounter7, game.getGameCounter8,
		game.getGameCounter9, game.getGameCounter10 };

	static readonly string[] levelNames = { "besttime", "isbesttime", "unlocked", "specialpickup1", "specialpickup2", "specialpickup3", "finished",
		"counter1", "counter2", "counter3", "counter4", "counter5", "counter6", "counter7", "counter8", "counter9", "counter10" };

	/// <summary>
	/// Getters taking a level number, in the order of levelNames.
	/// </summary>
	static readonly Func<int, float>[] levelValues = { game.getBestLevelTime, l => game.getIsBestLevelTime(l), l => game.getLevelUnlocked(l),
		l => game.getSpecialPickUp1(l), l => game.getSpecialPickUp2(l), l => game.getSpecialPickUp3(l), l => game.getLevelFinished(l),
		l => game.getLevelCounter1(l), l => game.getLevelCounter2(l), l => game.getLevelCounter3(l), l => game.getLevelCounter4(l), l => game.getLevelCounter5(l),
		l => game.getLevelCounter6(l), l => game.getLevelCounter7(l), l => game.getLevelCounter8(l), l => game.getLevelCounter9(l), l => game.getLevelCounter10(l) };

	[Fact]
	public void EveryGameGlobalIsSetRaisedLoweredAndCompared()
	{
		// the setter comes first in the room, so each checker sees every global at 5 in the same frame
		string set = "", up = "", down = "", checkers = "", places = at("Setter", 0, 0);
		// For each global: a change setting it to 5, one adding 3, one taking 1, and a checker
		// object placed after the Setter.
		for (int i = 0; i < gameNames.Length; i++)
		{
			string name = "gamestategame" + gameNames[i];
			set += change("SetGameGlobal", "5", "", name);
			up += change("SetGameGlobal", "3", "", name, "inc=\"true\"");
			down += change("SetGameGlobal", "1", "", name, "dec=\"true\"");
			string data = "data1=\"" + name + "\" data2=";
			// data2 is empty for Set and Clear; with the global at 5, EqualTo 5, Set, GreaterThan
			// 4 and LessThan 6 count, and Clear does not.
			checkers += obj("G" + i, state("Check", ev("IsGameGlobalEqualTo", inc("2"), data + "\"5\"") + ev("IsGameGlobalSet", inc("3"), data + "\"\"")
				+ ev("IsGameGlobalClear", inc("4"), data + "\"\"") + ev("IsGameGlobalGreaterThan", inc("5"), data + "\"4\"") + ev("IsGameGlobalLessThan", inc("6"), data + "\"6\""), "singleshot=\"true\""));
			places += at("G" + i, 0, 0);
		}
		start(obj("Setter", state("Set", ev("On Creation", set) + ev("NavigateUp", up) + ev("NavigateDown", down))) + checkers, room("Globals", places));
		// Skip(1).Take(5) is registers 2 to 6, one per checker event.
		for (int i = 0; i < gameNames.Length; i++)
			Assert.Equal(new float[] { 1, 1, 0, 1, 1 }, find("G" + i).ObjectInst.Data.Skip(1).Take(5));
		// Up adds 3 to the 5 set on creation, giving 8; Down then takes 1, giving 7.
		frame("Up");
		int[] raised = gameValues.Select(value => value()).ToArray();
		frame("Down");
		int[] lowered = gameValues.Select(value => value()).ToArray();
		// the first two take the value as it is, with no inc or dec
		Assert.Equal(new int[] { 3, 3 }.Concat(Enumerable.Repeat(8, 17)), raised);
		Assert.Equal(new int[] { 1, 1 }.Concat(Enumerable.Repeat(7, 17)), lowered);
	}

	[Fact]
	public void EveryLevelGlobalIsSetForALevelGivenByNumberOrByAnObject()
	{
		// the marker's register 10 names level 7
		string set = "", up = "", checkers = "", places = at("Marker", 0, 0);
		for (int i = 0; i < levelNames.Length; i++)
		{
			string name = "gamestatelevel" + levelNames[i];
			// value1 names the level, here as the Marker object, and value2 is the amount; the
			// raising change below gives level 7 by number.
			set += change("SetLevelGlobal", "Marker", "5", name);
			up += change("SetLevelGlobal", "7", "2", name, "inc=\"true\"");
			// Each checker expects level 7, named by number, to be set, the Marker's level not
			// clear, and level 8 clear.
			checkers += obj("L" + i, state("Check", ev("IsLevelGlobalSet", inc("2"), "data1=\"" + name + "\" data2=\"7\"") + ev("IsLevelGlobalClear", inc("3"), "data1=\"" + name + "\" data2=\"Marker\"")
				+ ev("IsLevelGlobalClear", inc("4"), "data1=\"" + name + "\" data2=\"8\""), "singleshot=\"true\""));
			places += at("L" + i, 0, 0);
		}
		start(obj("Marker", state("Set", ev("On Creation", set) + ev("NavigateUp", up)), "data10=\"7\"") + checkers, room("Globals", places));
		for (int i = 0; i < levelNames.Length; i++)
			Assert.Equal(new float[] { 1, 0, 1 }, find("L" + i).ObjectInst.Data.Skip(1).Take(3));
		// Raising level 7 by 2 makes 7 for the best time and the ten counters, while isbesttime,
		// unlocked, the three pickups and finished are set to 2.
		frame("Up");
		// only the best time and the counters add with inc
		Assert.Equal(new float[] { 7 }.Concat(Enumerable.Repeat(2.0f, 6)).Concat(Enumerable.Repeat(7.0f, 10)), levelValues.Select(value => value(7)));
	}

	[Fact]
	public void TheBestLevelTimeIsKeptOnlyWhenBetter()
	{
		// Level 2's best time starts at 100, far above the level times of the first frames.
		start(obj("Timer", state("Run", ev("On Creation", change("SetLevelGlobal", "2", "100", "gamestatelevelbesttime"))
				+ ev("NavigateUp", change("SetBestLevelTimeIfBetter", "2")) + ev("IsLevelTimerWorse", inc("2"), "data1=\"2\""))),
			room("Race", at("Timer", 0, 0)));
		frames(5);
		// Six frames of level time stay under 100, so IsLevelTimerWorse has not fired.
		Assert.Equal(0, data("Timer", 2));
		frame("Up");
		// The best is now the current level time and is marked as the best; register 2 has already
		// counted once.
		float best = game.getBestLevelTime(2);
		// a time no better than the best counts as worse, from the frame it was set on
		Assert.Equal(new object[] { game.LevelTime, 1, 1.0f }, new object[] { best, game.getIsBestLevelTime(2), data("Timer", 2) });
		frames(3);
		frame("Up");
		// Three frames later the level time is larger, so Up keeps the earlier best, and the worse
		// timer has counted on all five frames since.
		Assert.Equal(new object[] { best, 5.0f }, new object[] { game.getBestLevelTime(2), data("Timer", 2) });
	}
}
