/*
 * Checks the object runtime by scripting small definitions, starting a room and stepping frames:
 * event changes, a timer running out into a state change, Destroyed before removal, and pooled
 * instances returning when a room is left.
 */
using PSSRockBoshers.GameData;
using PSSRockBoshers.GameData.Object;
using PSSRockBoshers.GameData.Room;
using PSSRockBoshers.GameData.Sprite;
using Xunit;
using static Game;

// The runtime object model: RoomObjectInstance, ObjectInstance, ObjectEventInstance
public class ObjectModelTests
{
	/// <summary>
	/// Free counts of seven pools in a fixed order, so two snapshots can be compared element by
	/// element.
	/// </summary>
	static int[] freeCounts()
	{
		return new int[] { RoomObjectInstance.getNumFreeObjects(), ObjectInstance.getNumFreeObjects(), ObjectStateInstance.getNumFreeObjects(),
			ObjectEventInstance.getNumFreeObjects(), ObjectChangeInstance.getNumFreeObjects(), SpriteInstance.getNumFreeObjects(), RoomObjectDefinition.getNumFreeObjects() };
	}

	[Fact]
	public void EventsFireTimersRunStatesChangeAndDeadObjectsLeave()
	{
		// On Creation counts in register 2 and starts timer 1 for half a second; when it runs out the state changes,
		// and the new state takes the life away: Destroyed then fires once, and the object leaves the room
		start(obj("Bomb", state("Fuse", ev("On Creation", change("Update Data Register 2", "1", "", "", "inc=\"true\"") + change("StartTimer", "1", "0.5"))
				+ ev("Timer", change("State", "Blow"), "data1=\"1\" singleshot=\"true\""))
			+ state("Blow", ev("On Creation", change("Update Data Register 2", "100")) + ev("Bogus", change("Update Data Register 1", "0"), "singleshot=\"true\"")
				+ ev("Destroyed", change("SetGameMode", "7")))),
			room("Range", at("Bomb", 100, 100)));

		frames(10);
		Assert.Equal(new object[] { "Fuse", 1.0f, true }, new object[] { stateOf("Bomb"), data("Bomb", 2), find("Bomb").TimerRunning[0] });
		// Sixteen frames (about 0.53 s at 30 a second) pass the half second: the state is Blow,
		// the timer has stopped, and register 2 still reads 1, not Blow's 100.
		frames(6);
		Assert.Equal(new object[] { "Blow", 1.0f, false }, new object[] { stateOf("Bomb"), data("Bomb", 2), find("Bomb").TimerRunning[0] });
		frame();
		Assert.Equal(new object[] { 0.0f, 0 }, new object[] { data("Bomb", 1), GameState.getInstance().GameMode });
		// Destroyed sets game mode 7 only one frame after Blow's single-shot event, and by then
		// the Bomb can no longer be found.
		frame();
		Assert.Equal(7, GameState.getInstance().GameMode);
		Assert.Null(find("Bomb"));
	}

	[Fact]
	public void LeavingARoomGivesBackEveryPooledInstanceButTheGlobalObjects()
	{
		start(obj("Gun", state("Ready", ev("Bogus", change("Create", "8", "0", "Shot"), "singleshot=\"true\"")))
			+ obj("Shot", state("Fly", ev("Bogus", change("State", "Fly") + change("Update Data Register 2", "1")), "", "enemy")),
			room("Empty", "") + room("Range", at("Gun", 100, 100)));
		// Taken while the Empty room is live, so leaving Range for Empty must restore every count.
		int[] before = freeCounts();

		RoomManager.getInstance().initialiseRoom("Range");
		frames(3);
		// The Shot is created 8 pixels right of the Gun, at 100 + 8, and its own event sets
		// register 2 to 1.
		Assert.Equal(new float[] { 100 + 8, 1 }, new float[] { find("Shot").X, data("Shot", 2) });
		Assert.NotEqual(before, freeCounts());
		RoomManager.getInstance().initialiseRoom("Empty");
		Assert.Equal(before, freeCounts());
	}
}
