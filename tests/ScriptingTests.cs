/*
 * Scripts single objects whose events change data registers, timers and states, then steps frames
 * to check the order of changes, register arithmetic, one-based timers with stop and resume,
 * targeted state changes and the re-arming of single-shot events.
 */
using System.Linq;
using Xunit;
using static Game;

// Each object runs its current state's update handler and events; met conditions make their changes in order
public class ScriptingTests
{
	static string inc(string register, string value)
	{
		return change("Update Data Register " + register, value, "", "", "inc=\"true\"");
	}

	static string dec(string register, string value)
	{
		return change("Update Data Register " + register, value, "", "", "dec=\"true\"");
	}

	[Fact]
	public void ConditionsRunTheirChangesInOrder()
	{
		// two frames of animation at 5 a second: Animation End each time the last frame shows; register 4 counts them,
		// and at 2 the state changes; the changes of one event run in order: set 3, add 2, take 1
		start(obj("Clock", state("Tick", ev("Bogus", change("Update Data Register 5", "3") + inc("5", "2") + dec("5", "1"), "singleshot=\"true\"")
				+ ev("Animation End", inc("4", "1")) + ev("On Data Register At Value", change("State", "Done"), "data1=\"4\" data2=\"2\""), "", "enemy")
				+ state("Done", "", "", "enemy")),
			room("Hall", at("Clock", 0, 0)));
		// The single-shot event has already run when start returns: 3, plus 2, minus 1 gives 4,
		// whereas any order ending with the set would give 3.
		Assert.Equal(4, data("Clock", 5));
		// At 5 a second each animation frame lasts 0.2 s, six game frames; the last frame first
		// shows at 0.2 s and again at 0.6 s, 18 frames in all.
		frames(6);
		Assert.Equal(new object[] { 1.0f, "Tick" }, new object[] { data("Clock", 4), stateOf("Clock") });
		frames(12);
		Assert.Equal(new object[] { 2.0f, "Done" }, new object[] { data("Clock", 4), stateOf("Clock") });
	}

	[Fact]
	public void DataRegistersOneToTenAreSetRaisedAndLowered()
	{
		string creation = "", down = "";
		for (int n = 1; n <= 10; n++)
		{
			// Register n is set to n, then raised by 10, giving 11 to 20; Down lowers each by one
			// to 10 to 19, and Data lists them from register 1.
			creation += change("Update Data Register " + n, n.ToString()) + inc(n.ToString(), "10");
			down += dec(n.ToString(), "1");
		}
		start(obj("Box", state("Full", ev("On Creation", creation) + ev("NavigateDown", down))), room("Hall", at("Box", 0, 0)));
		Assert.Equal(Enumerable.Range(11, 10).Select(n => (float)n), find("Box").ObjectInst.Data);
		frame("Down");
		Assert.Equal(Enumerable.Range(10, 10).Select(n => (float)n), find("Box").ObjectInst.Data);
	}

	[Fact]
	public void TimersAreOneBasedAndStopAndResume()
	{
		start(obj("Egg", state("Sit", ev("On Creation", change("StartTimer", "1", "1") + change("StartTimer", "2", "0.5") + change("StartTimer", "0", "1") + change("StartTimer", "5", "1"))
				+ ev("NavigateLeft", change("StopTimer", "1")) + ev("NavigateRight", change("ResumeTimer", "1")))),
			room("Nest", at("Egg", 0, 0)));
		// Timers 0 and 5 start nothing: there are four timers, numbered from 1 at index 0.
		Assert.Equal(new bool[] { true, true, false, false }, find("Egg").TimerRunning);
		frames(2);
		frame("Left");
		float left = find("Egg").TimerElapsed[0];
		// TimerElapsed counts down from the start value: three frames, the stopping one included,
		// leave 1 − 3/30 = 0.9.
		Assert.Equal(1.0f - 3 * kFrameTime, left, 4);
		frames(20);
		// Stopped, timer 1 keeps its value, while timer 2's half second has run out within these
		// 23 frames.
		Assert.Equal(new object[] { false, left, false }, new object[] { find("Egg").TimerRunning[0], find("Egg").TimerElapsed[0], find("Egg").TimerRunning[1] });
		frame("Right");
		frames(25);
		// Resumed, the remaining 0.9 s is 27 frames: still running after the next 26, stopped 3
		// frames later.
		Assert.True(find("Egg").TimerRunning[0]);
		frames(3);
		Assert.False(find("Egg").TimerRunning[0]);
	}

	[Fact]
	public void StateChangesGoToEveryObjectOfANamedTypeOrToThisOneAlone()
	{
		start(obj("Mole", state("Up", "") + state("Hide", ""))
			+ obj("Boss", state("Calm", ev("NavigateUp", change("State", "Hide", "", "Mole")) + ev("NavigateDown", change("State", "Angry"))) + state("Angry", "")),
			room("Field", at("Mole", 0, 0) + at("Mole", 32, 0) + at("Boss", 64, 0)));
		// A target name changes every Mole and not the Boss; with no target, only the object
		// itself changes.
		frame("Up");
		Assert.Equal(new string[] { "Hide", "Hide", "Calm" }, all("Mole").Concat(all("Boss")).Select(o => o.ObjectInst.CurrentStateInst.ObjStateDef.Name));
		frame("Down");
		Assert.Equal(new string[] { "Hide", "Hide", "Angry" }, all("Mole").Concat(all("Boss")).Select(o => o.ObjectInst.CurrentStateInst.ObjStateDef.Name));
	}

	[Fact]
	public void ASingleShotEventFiresOncePerEntryIntoItsState()
	{
		start(obj("Bell", state("Ring", ev("Bogus", inc("2", "1"), "singleshot=\"true\"") + ev("NavigateUp", change("State", "Ring")))), room("Tower", at("Bell", 0, 0)));
		frames(3);
		Assert.Equal(1, data("Bell", 2));
		frame("Up");
		frames(3);
		Assert.Equal(2, data("Bell", 2));
	}
}
