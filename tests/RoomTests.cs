/*
 * Builds rooms from definitions, compares the rendered quads, and checks that room changes, pushes
 * and pops take effect one update after the event that asks for them.
 */
using System.Collections.Generic;
using System.Reflection;
using PSSRockBoshers.GameData.Room;
using Xunit;
using static Game;

// Rooms built from their definitions, rendered, and changed at the next GameState.update
public class RoomTests
{
	[Fact]
	public void RoomsAreBuiltDrawnAndChangedAtTheNextUpdateCarryingTheGlobalObjects()
	{
		// load builds the definitions without entering a room; the global Hud is created by
		// initialiseGlobalObjects and is drawn last, after the room's objects.
		load(obj("Hud", state("Show", ""), "global=\"true\"")
			+ obj("Guard", state("Stand", ev("Bogus", change("Face Direction", "2"), "singleshot=\"true\"") + ev("NavigateRight", change("SetNextRoom", "Cellar")), "", "player")),
			room("Hall", at("Guard", 16, 32), "showbackground=\"true\"") + room("Cellar", ""));
		RoomManager.getInstance().initialiseGlobalObjects();
		try
		{
			begin("Hall");
			frame();
			// the background, then the guard facing right (the third of eight directions, two frames each), then the global
			Assert.EndsWith(" level_bg.png 160,32,640,480@0,0 player.png 192,96,32,32@64,0 wall.png 160,32,32,32@0,0", render());
			// SetNextRoom waits for the next update: the Guard is still there after the frame it
			// fires in, and gone after the one that follows.
			frame("Right");
			Assert.NotNull(find("Guard"));
			frame();
			Assert.Null(find("Guard"));
			Assert.EndsWith(" wall.png 160,32,32,32@0,0", render());
		}
		finally
		{
			((List<RoomObjectInstance>)typeof(RoomManager).GetField("m_GlobalList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(RoomManager.getInstance())).Clear();
		}
	}

	[Fact]
	public void ARoomNothingDefinesLeavesNoRoom()
	{
		start(obj("Door", state("Shut", ev("NavigateRight", change("SetNextRoom", "Nowhere")))), room("A", at("Door", 0, 0)));
		int free = RoomInstance.getNumFreeObjects();
		frame("Right");
		frames(2);
		// Moving to an undefined room gives the old room back to its pool, one more free, and
		// leaves no objects.
		Assert.Equal(new object[] { null, free + 1 }, new object[] { find("Door"), RoomInstance.getNumFreeObjects() });
	}

	[Fact]
	public void PushedRoomsArePoppedInTurnUntilCleared()
	{
		string door = obj("Door", state("Shut", ev("NavigateRight", change("PushNextRoom", "B"))));
		string back = obj("Back", state("Shut", ev("NavigateLeft", change("PopLastRoom")) + ev("NavigateDown", change("PushNextRoom", "C"))));
		string last = obj("Last", state("Shut", ev("NavigateLeft", change("PopLastRoom")) + ev("NavigateUp", change("ClearLastRooms"))));
		start(door + back + last, room("A", at("Door", 0, 0)) + room("B", at("Back", 0, 0)) + room("C", at("Last", 0, 0)));
		// After Up clears the stack, the last Left has nothing to pop, so the room stays C.
		string[] moves = { "Right", "Down", "Left", "Left", "Right", "Down", "Up", "Left" };
		string[] rooms = { "Back", "Last", "Back", "Door", "Back", "Last", "Last", "Last" };
		for (int i = 0; i < moves.Length; i++)
		{
			frame(moves[i]);
			frame();
			Assert.True(null != find(rooms[i]), moves[i] + " " + i);
		}
	}
}
