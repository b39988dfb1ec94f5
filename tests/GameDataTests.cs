/*
 * Builds GE data with Game's helpers, loads it into the managers and checks the definitions they
 * hold, reads fractions under a locale that writes a decimal comma, and checks how names nothing
 * defines are handled. Definitions are looked up by the hash of their lowercased name, so
 * mixed-case names such as "BAT" and "Rest" find the same items.
 */
using System;
using System.Globalization;
using PSSRockBoshers.GameData;
using PSSRockBoshers.GameData.Object;
using PSSRockBoshers.GameData.Room;
using PSSRockBoshers.GameData.Sound;
using PSSRockBoshers.GameData.Sprite;
using Xunit;
using static Game;

// Reading a GE file into the managers
public class GameDataTests
{
	/// <summary>
	/// The key these tests look items up by; lowercasing first makes "BAT" and "bat" one key, and
	/// string hash codes in .NET are only stable within a process, so they are compared only within
	/// a run.
	/// </summary>
	static int hash(string name)
	{
		return name.ToLower().GetHashCode();
	}

	[Fact]
	public void ManagersHoldTheDefinitionsTheFileDescribes()
	{
		// Only load, no start, so definitions are read without running a frame; the room object
		// names "bat" in lower case, and Porch is a bare Room with no background or objects.
		load(obj("Bat", state("Fly", ev("Timer", change("State", "rest", "", "Bat"), "data1=\"2\" data2=\"0.5\" singleshot=\"true\" sound=\"Select\" ondamagefrom=\"6\""),
				"updatefunction=\"HorzMove\" collidable=\"true\" takedamagefrom=\"3\" reflect=\"8\" reflectlr=\"true\" updatedata1=\"Player\"", "player")
				+ state("Rest", "", "visible=\"false\" dontpause=\"true\""),
				"inflictdamageas=\"2\" global=\"true\" excludefromcollision=\"true\" data1=\"4\" data10=\"2.5\""),
			room("Cave", at("bat", 16, 32), "showbackground=\"true\"") + "<Room name=\"Porch\" />");

		ObjectDefinition bat = ObjectManager.getInstance().getItemForNameHash(hash("BAT")) as ObjectDefinition;
		// data1 of 4 replaces obj's default of 1 and registers without attributes read as 0, so
		// Data holds the ten registers data1 to data10.
		Assert.Equal(new object[] { 2, true, true, hash("fly") }, new object[] { bat.InflictDamageAs, bat.Global, bat.ExcludeFromCollision, bat.InitialStateHash });
		Assert.Equal(new float[] { 4, 0, 0, 0, 0, 0, 0, 0, 0, 2.5f }, bat.Data);

		ObjectStateDefinition fly = bat.getState(hash("fly"));
		// The sprite argument "player" becomes the state's sprite hash; UpdateData1 keeps its text
		// "Player" while its hash is of the lowercased name.
		Assert.Equal(new object[] { hash("player"), "HorzMove", true, true, false, 3, 8, true, false, "Player", hash("player") },
			new object[] { fly.SpriteNameHash, fly.UpdateFunctionName, fly.Visible, fly.Collidable, fly.DontPause, fly.TakeDamageFrom, fly.Reflect, fly.ReflectLR, fly.ReflectUD, fly.UpdateData1, fly.UpdateData1Hash });
		ObjectStateDefinition rest = bat.getState(hash("Rest"));
		// A state without updatefunction reads back "None", and a state without events has an
		// empty list.
		Assert.Equal(new object[] { false, true, "None", 0 }, new object[] { rest.Visible, rest.DontPause, rest.UpdateFunctionName, rest.EventList.Count });

		ObjectEventDefinition timer = fly.EventList[0];
		// The event's data1 and data2 are kept as an int and a float, and the sound "Select"
		// resolves to a definition whose name is stored as "select".
		Assert.Equal(new object[] { "Timer", true, 6, 2, 0.5f, "select" }, new object[] { timer.ConditionName, timer.SingleShot, timer.OnDamageFrom, timer.Data1Int, timer.Data2Float, timer.SoundDef.Name });
		Assert.Equal(new object[] { "State", "rest", hash("rest"), hash("bat") }, new object[] { timer.ChangeList[0].ChangeType, timer.ChangeList[0].Value1String, timer.ChangeList[0].Value1StringHash, timer.ChangeList[0].ObjectNameHash });

		SpriteDefinition player = SpriteManager.getInstance().getItemForNameHash(hash("player")) as SpriteDefinition;
		// The player sprite comes from test.GE itself; its 16 frames of 16 pixels give the 256 by
		// 16 thumbnail.
		Assert.Equal(new object[] { 16, 16, 16, 8, 10, 2, 2, 12, 12, 256, 16 },
			new object[] { player.FrameWidth, player.FrameHeight, player.NumFrames, player.NumDirs, player.AnimSpeed, player.CollisionX, player.CollisionY, player.CollisionWidth, player.CollisionHeight, player.Thumb.Width, player.Thumb.Height });

		RoomDefinition cave = RoomManager.getInstance().getItemForNameHash(hash("cave")) as RoomDefinition;
		Assert.Equal(new object[] { true, 320, "level_bg.png", bat, 16, 32 }, new object[] { cave.ShowBackground, cave.BackgroundWidth, cave.Thumb.FileName, cave.ObjectList[0].ObjectDef, cave.ObjectList[0].X, cave.ObjectList[0].Y });
		// Porch has no backgroundname, so it gets no thumbnail, while Cave's is its background's
		// file.
		Assert.Null((RoomManager.getInstance().getItemForNameHash(hash("porch")) as RoomDefinition).Thumb);
	}

	[Fact]
	public void FractionsReadTheSameWhereTheLocaleWritesADecimalComma()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German writes 2,5 for 2.5; the culture is restored in finally, so later tests run under
		// the one they started with.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			// the belt carries the crate half a pixel a frame
			start(obj("Belt", state("Run", "", "updatefunction=\"Conveyor\" updatedata1=\"2\" updatedata2=\"0.5\"", "menu_start"))
					+ obj("Crate", state("Sit", ev("DistanceLessThan", change("Update Data Register 2", "0.5"), "data1=\"Belt\" data2=\"1.5\"")), "data9=\"1\" data10=\"2.5\""),
				room("Mill", at("Belt", 100, 100) + at("Crate", 104, 100)));
			// A culture-aware parse under de-DE takes the point as a group separator and would
			// read 0.5 as 5, so the crate at 109 after 11 half-pixel steps, and the 2.5, 1.5 and
			// 0.5 read back, show these values are read the same in any locale.
			frames(10);
			ObjectEventDefinition near = (ObjectManager.getInstance().getItemForNameHash(hash("crate")) as ObjectDefinition).getState(hash("sit")).EventList[0];
			Assert.Equal(new float[] { 109, 2.5f, 1.5f, 0.5f }, new float[] { find("Crate").X, data("Crate", 10), near.Data2Float, near.ChangeList[0].Value1Float });
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void NamesThatNothingDefinesAreHandledAsTheCodeDoes()
	{
		// a room object of a type nothing defines stops the reading, as the index lookup throws
		Assert.Throws<ArgumentOutOfRangeException>(() => load(obj("Bat", state("Fly", "")), room("Cave", at("Nothing", 0, 0))));

		// an unknown sound plays nothing and an unknown change does nothing, while the event's other changes are made;
		// a State change to a state the object lacks keeps the one it has; an unknown condition never fires
		start(obj("Bat", state("Fly", ev("On Creation", change("State", "Nowhere") + change("Teleport", "1") + change("Update Data Register 2", "5"), "sound=\"Nothing\"")
				+ ev("Never", change("Update Data Register 3", "1")))),
			room("Cave", at("Bat", 16, 32)));
		// Start's frame plus two.
		frames(2);
		// The unknown sound leaves SoundDef null on the event definition itself.
		Assert.Null((ObjectManager.getInstance().getItemForNameHash(hash("bat")) as ObjectDefinition).getState(hash("fly")).EventList[0].SoundDef);
		// Register 2 holds the 5 set by the change that followed the unknown ones, and register 3
		// at 0 shows Never fired on no frame.
		Assert.Equal(new object[] { "Fly", 5.0f, 0.0f }, new object[] { stateOf("Bat"), data("Bat", 2), data("Bat", 3) });
	}
}
