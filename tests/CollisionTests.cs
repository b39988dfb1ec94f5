/*
 * Builds small rooms with Game's XML helpers, runs frames through AppMain.Update, then checks
 * registers, positions, surviving instances and the game mode. Each test begins with start, which
 * already runs one frame, so every count includes that frame. The inc helper adds one to a
 * register each time an event fires. The mover helper builds an object whose HorzMove state counts
 * solid hits in register 2.
 */
using System.Linq;
using PSSRockBoshers.GameData;
using PSSRockBoshers.GameData.Room;
using Xunit;
using static Game;

// Solid states block movement, overlapping objects collide, damage takes life, and dead objects leave
public class CollisionTests
{
	/// <summary>
	/// Gives an Update Data Register change of 1 with inc set, so each firing adds one; register
	/// numbers are 1-based, as Game.data reads Data[register - 1].
	/// </summary>
	static string inc(string register)
	{
		return change("Update Data Register " + register, "1", "", "", "inc=\"true\"");
	}

	/// <summary>
	/// data4 of 1 is a pixel a frame, as the expected positions trace, and callers append
	/// attributes such as inflictdamageas after it.
	/// </summary>
	static string mover(string name, string attributes = "")
	{
		return obj(name, state("Go", ev("CollidedWithSolid", inc("2")), "updatefunction=\"HorzMove\""), "data4=\"1\" " + attributes);
	}

	[Fact]
	public void SolidsBlockAndOverlapsDamageUntilTheObjectIsDestroyed()
	{
		start(mover("Runner") + obj("Wall", state("Solid", "", "collidable=\"true\""))
			+ obj("Spike", state("Sharp", ev("CollidedWithGroup", inc("3"), "ondamagefrom=\"4\"")), "inflictdamageas=\"2\" data2=\"1\"")
			+ obj("Victim", state("Hurt", ev("Damaged", inc("3"), "ondamagefrom=\"2\"") + ev("Destroyed", change("SetGameMode", "5")), "takedamagefrom=\"2\""), "inflictdamageas=\"4\" data1=\"2\""),
			room("Yard", at("Runner", 0, 0) + at("Wall", 48, 0) + at("Spike", 100, 100) + at("Victim", 108, 100)));
		// Over start's frame and this one, the Spike, inflicting group 2, hits the Victim, which
		// takes damage from group 2, twice: life 2 falls to 0 and both counters reach 2.
		frame();
		Assert.Equal(new float[] { 0, 2, 2 }, new float[] { data("Victim", 1), data("Victim", 3), data("Spike", 3) });
		frame();
		// On the next frame the dead Victim has left the room and its Destroyed event has set mode
		// 5.
		Assert.Equal(new object[] { null, 5 }, new object[] { find("Victim"), GameState.getInstance().GameMode });
		frames(40);
		// Runner starts at 0 and stops 16 short of the wall at 48.
		Assert.Equal(32, find("Runner").X);
		Assert.True(data("Runner", 2) > 0);
		// Spike collided with the group-4 Victim but takes no damage itself, so its life keeps
		// obj's default of 1.
		Assert.Equal(1, data("Spike", 1));
	}

	[Fact]
	public void DamageNeedsTheGroupTheStateTakesDamageFrom()
	{
		start(obj("Feather", state("Soft", ""), "inflictdamageas=\"8\" data2=\"1\"")
			+ obj("Victim", state("Hurt", ev("CollidedWithGroup", inc("3"), "ondamagefrom=\"8\"") + ev("Damaged", inc("4"), "ondamagefrom=\"8\""), "takedamagefrom=\"2\""), "data1=\"2\""),
			room("Yard", at("Feather", 100, 100) + at("Victim", 104, 100)));
		// Start's frame plus three makes four overlapping frames: register 3 counts 4, while life
		// stays 2 and Damaged never counts, since group 8 is not the group 2 the state takes
		// damage from.
		frames(3);
		Assert.Equal(new float[] { 2, 4, 0 }, new float[] { data("Victim", 1), data("Victim", 3), data("Victim", 4) });
	}

	[Fact]
	public void DontOverlapBlocksItsGroupsAndExcludedObjectsNeverCollide()
	{
		start(mover("Runner", "inflictdamageas=\"1\"") + obj("Ghost", state("Haunt", "", "dontoverlap=\"1\""))
			+ mover("Drifter", "inflictdamageas=\"2\"") + obj("Mist", state("Thick", "", "collidable=\"true\""), "excludefromcollision=\"true\""),
			room("Yard", at("Runner", 0, 0) + at("Ghost", 48, 0) + at("Drifter", 0, 100) + at("Mist", 48, 100)));
		frames(40);
		// Ghost's dontoverlap of 1 stops Runner, which inflicts as 1, at 32, while Drifter passes
		// the excluded Mist and moves in all 41 frames, start's included.
		Assert.Equal(new int[] { 32, 41 }, new int[] { find("Runner").X, find("Drifter").X });
	}

	[Fact]
	public void CreateAlignsTheOriginsAndDestroyEndsAWholeType()
	{
		start(obj("Gun", state("Aim", ev("Bogus", change("Face Direction", "2") + change("Create", "10", "20", "Shot"), "singleshot=\"true\"")
				+ ev("NavigateUp", change("Destroy", "", "", "Mole")) + ev("NavigateDown", change("Destroy")), "", "gun"))
			+ obj("Shot", state("Fly", "", "", "shot")) + obj("Mole", state("Up", "")),
			room("Range", at("Gun", 100, 50) + at("Mole", 0, 0) + at("Mole", 200, 0)), "",
			"<SpriteList><Sprite name=\"gun\" filename=\"wall.png\" framewidth=\"16\" frameheight=\"16\" originx=\"4\" originy=\"2\" /><Sprite name=\"shot\" filename=\"exit.png\" framewidth=\"16\" frameheight=\"16\" originx=\"1\" originy=\"1\" /></SpriteList>");
		frame();
		RoomObjectInstance shot = find("Shot");
		// 100 + 10 + 4 - 1 = 113 and 50 + 20 + 2 - 1 = 71: the gun's place, plus the offset, plus
		// the gun's origin, minus the shot's origin; the Shot also takes the Right facing the Gun
		// was given.
		Assert.Equal(new object[] { 113, 71, Direction.Directions.Right }, new object[] { shot.X, shot.Y, shot.Face });
		frame("Up");
		frames(2);
		Assert.Empty(all("Mole"));
		// A Destroy change with no object name removes the Gun itself.
		frame("Down");
		frames(2);
		Assert.Null(find("Gun"));
	}
}
