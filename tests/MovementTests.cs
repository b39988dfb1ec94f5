/*
 * Checks the movement update functions (HorzMove, VertMove, BulletMove, HomeIn, Conveyor, Flee and
 * MoveToTarget) and the distance, angle, facing and position changes by running frames and
 * comparing places and registers. As the expected values trace, register 4 is a mover's speed in
 * pixels a frame and register 7 the bounces it has left. The inc helper adds one to a register
 * each time an event fires.
 */
using System;
using PSSRockBoshers.GameData;
using Xunit;
using static Game;

// The movement update handlers, the distance and angle conditions, and the facing and position changes
public class MovementTests
{
	static string inc(string register)
	{
		return change("Update Data Register " + register, "1", "", "", "inc=\"true\"");
	}

	[Fact]
	public void MoversBounceOffReflectorsWhileTheirBouncesLast()
	{
		start(obj("Ball", state("Roll", "", "updatefunction=\"HorzMove\""), "inflictdamageas=\"1\" data4=\"2\" data7=\"1\"")
			+ obj("Bob", state("Drop", "", "updatefunction=\"VertMove\""), "inflictdamageas=\"1\" data4=\"2\" data7=\"1\"")
			+ obj("Side", state("Hard", "", "collidable=\"true\" reflect=\"1\" reflectlr=\"true\""))
			+ obj("Floor", state("Hard", "", "collidable=\"true\" reflect=\"1\" reflectud=\"true\"")),
			room("Court", at("Side", 0, 0) + at("Ball", 16, 0) + at("Side", 64, 0) + at("Floor", 200, 0) + at("Bob", 200, 16) + at("Floor", 200, 64)));
		frames(60);
		// Ball moves 2 a frame between Sides at 0 and 64 with one bounce; after 61 frames it is
		// back at 16 with speed -2 and no bounces left, and Bob does the same vertically between
		// the Floors.
		Assert.Equal(new float[] { 16, -2, 0 }, new float[] { find("Ball").X, data("Ball", 4), data("Ball", 7) });
		Assert.Equal(new float[] { 16, -2, 0 }, new float[] { find("Bob").Y, data("Bob", 4), data("Bob", 7) });
	}

	[Fact]
	public void MoversHeldBackBySolidsGoOnAtTheirOwnSpeedOnceFreed()
	{
		// two pixels a frame; a second against the gates, which open on Up, stores up no speed
		string gate = obj("Gate", state("Shut", ev("NavigateUp", change("State", "Open")), "collidable=\"true\"") + state("Open", ""));
		start(obj("Ball", state("Roll", "", "updatefunction=\"HorzMove\""), "data4=\"2\"") + obj("Bob", state("Drop", "", "updatefunction=\"VertMove\""), "data4=\"2\"") + gate,
			room("Yard", at("Ball", 0, 0) + at("Gate", 32, 0) + at("Bob", 100, 0) + at("Gate", 100, 32)));
		// Both wait at 16, 16 short of the gates at 32.
		frames(30);
		frame("Up");
		frame();
		// Over the Up frame and one more they move once, 2 pixels, to 18.
		Assert.Equal(new int[] { 18, 18 }, new int[] { find("Ball").X, find("Bob").Y });
	}

	[Fact]
	public void BulletsFlyByTheirFacingSpeedingUpToTheirMaximum()
	{
		// half a pixel a frame, plus 15 a second each second, to at most 2 a frame
		start(obj("Gun", state("Aim", ev("Bogus", change("Face Direction", "3") + change("Create", "0", "0", "Bullet"), "singleshot=\"true\"")))
			+ obj("Bullet", state("Fly", "", "updatefunction=\"BulletMove\""), "data4=\"0.5\" data5=\"15\" data6=\"2\""),
			room("Range", at("Gun", 100, 100)));
		frames(4);
		// Over start's frame and four more the bullet has gone 6 on each axis, from 100 to 106.
		Assert.Equal(new int[] { 106, 106 }, new int[] { find("Bullet").X, find("Bullet").Y });
	}

	[Fact]
	public void HomingFindsAPathAroundAWall()
	{
		// A column of walls at x 48, y 64 to 144, stands between the hunter at 0,100 and the prey
		// at 80,100.
		string walls = "";
		for (int y = 64; y <= 144; y += 16)
			walls += at("Wall", 48, y);
		start(obj("Hunter", state("Hunt", ev("CollidedWithGroup", inc("2"), "ondamagefrom=\"2\""), "updatefunction=\"HomeIn\" updatedata1=\"Prey\"", "enemy"), "data4=\"1\"")
			+ obj("Prey", state("Hide", ""), "inflictdamageas=\"2\"") + obj("Wall", state("Solid", "", "collidable=\"true\"")),
			room("Maze", at("Hunter", 0, 100) + walls + at("Prey", 80, 100)));
		frames(150);
		// Register 2 counts contacts with the prey's group 2, so any count shows the hunter got
		// round the wall within 150 frames.
		Assert.True(data("Hunter", 2) > 0);
	}

	[Fact]
	public void HomingSearchesAcrossTheWholeRoom()
	{
		start(obj("Hunter", state("Hunt", "", "updatefunction=\"HomeIn\" updatedata1=\"Prey\"", "enemy"), "data4=\"1\"") + obj("Prey", state("Hide", "")),
			room("Field", at("Hunter", 0, 0) + at("Prey", 304, 224)));
		frames(4);
		// The prey is in the far corner at 304,224, yet after five frames the hunter has moved 4
		// on each axis toward it.
		Assert.Equal(new int[] { 4, 4 }, new int[] { find("Hunter").X, find("Hunter").Y });
	}

	[Fact]
	public void HomingWalksOnlyWhileItMoves()
	{
		// register 2 counts the ends of the two-frame walk at 5 a second: the stalker has nothing to home in on
		string walker = state("Hunt", ev("Animation End", inc("2")), "updatefunction=\"HomeIn\" updatedata1=\"Prey\"", "enemy");
		start(obj("Hunter", walker, "data4=\"1\"") + obj("Stalker", walker.Replace("Prey", "Ghost"), "data4=\"1\"") + obj("Prey", state("Hide", "")),
			room("Field", at("Hunter", 0, 0) + at("Stalker", 0, 200) + at("Prey", 304, 0)));
		frames(30);
		// 30 frames of 1/30 are one second, five animation frames at 5 a second, so the two-frame
		// walk ends twice.
		Assert.Equal(new float[] { 2, 0 }, new float[] { data("Hunter", 2), data("Stalker", 2) });
	}

	[Fact]
	public void ConveyorsCarryOnlyObjectsWithRegisterNineSet()
	{
		start(obj("Belt", state("Run", "", "updatefunction=\"Conveyor\" updatedata1=\"2\" updatedata2=\"1\"", "menu_start"))
			+ obj("Crate", state("Sit", ""), "data9=\"1\"") + obj("Rock", state("Sit", "")),
			room("Mill", at("Belt", 100, 100) + at("Crate", 104, 100) + at("Rock", 140, 100)));
		frames(10);
		// The crate at 104 is carried 1 a frame over 11 frames to 115; the rock has no data9 and
		// stays at 140.
		Assert.Equal(new int[] { 115, 140 }, new int[] { find("Crate").X, find("Rock").X });
	}

	[Fact]
	public void FleeingMovesAwayFromTheNamedObject()
	{
		start(obj("Mouse", state("Run", "", "updatefunction=\"Flee\" updatedata1=\"Cat\"", "enemy"), "data4=\"1\"") + obj("Cat", state("Sit", "")),
			room("Barn", at("Cat", 50, 50) + at("Mouse", 100, 100)));
		frames(10);
		// The mouse runs from the cat at 50,50 a pixel a frame on each axis, from 100,100 to
		// 111,111 after 11 frames.
		Assert.Equal(new int[] { 111, 111 }, new int[] { find("Mouse").X, find("Mouse").Y });
	}

	[Fact]
	public void TargetsWhoseLastInstanceIsGoneAreNotFacedOrFled()
	{
		// the cat leaves the room on the first frames; then the mouse turns to it, keeping its facing, and flees it any way
		start(obj("Mouse", state("Sit", ev("NavigateLeft", change("Face Direction", "2") + change("SetFaceToTarget", "Cat")) + ev("NavigateRight", change("State", "Run")))
				+ state("Run", "", "updatefunction=\"Flee\" updatedata1=\"Cat\"", "enemy"), "data4=\"1\"")
				+ obj("Cat", state("Sit", ev("Bogus", change("Destroy"), "singleshot=\"true\""))),
			room("Barn", at("Cat", 50, 50) + at("Mouse", 100, 100)));
		frames(2);
		frame("Left");
		// Face Direction 2 sets Right, and SetFaceToTarget on the gone cat leaves it so.
		Assert.Equal(new object[] { Direction.Directions.Right, null }, new object[] { find("Mouse").Face, find("Cat") });
		frame("Right");
		frames(10);
		// Fleeing a target that is gone still moves the mouse.
		Assert.NotEqual(new int[] { 100, 100 }, new int[] { find("Mouse").X, find("Mouse").Y });
	}

	[Fact]
	public void MoveToTargetPassesThroughThePlaceSetTargetPositionGave()
	{
		start(obj("Drone", state("Fly", ev("On Creation", change("SetTargetPosition", "0", "0", "Beacon")), "updatefunction=\"MoveToTarget\""), "data4=\"1\"")
			+ obj("Beacon", state("Glow", "")),
			room("Sky", at("Drone", 20, 20) + at("Beacon", 50, 60)));
		double nearest = double.MaxValue;
		// Keeps the nearest the drone comes to the beacon's place, 50,60, over 80 frames; it only
		// has to pass within 1.5.
		for (int i = 0; i < 80; i++)
		{
			frame();
			nearest = Math.Min(nearest, Math.Sqrt(Math.Pow(find("Drone").X - 50, 2) + Math.Pow(find("Drone").Y - 60, 2)));
		}
		Assert.True(nearest < 1.5, nearest.ToString());
	}

	[Fact]
	public void MoveToTargetStaysOnItsTargetAndReflectsOnceAStep()
	{
		// the first frame heads for the default target 0,0; then the drone aims at its own place, and the bouncer
		// goes down and right, straight into a corner whose walls it meets on the same step
		string mover = state("Fly", ev("On Creation", change("SetTargetPosition", "0", "0", "Beacon")), "updatefunction=\"MoveToTarget\"");
		start(obj("Drone", mover.Replace("Beacon", "Drone"), "data4=\"1\"") + obj("Bouncer", mover, "inflictdamageas=\"1\" data4=\"1\" data7=\"2\"") + obj("Beacon", state("Glow", ""))
				+ obj("Side", state("Hard", "", "collidable=\"true\" reflect=\"1\" reflectlr=\"true\"")) + obj("Floor", state("Hard", "", "collidable=\"true\" reflect=\"1\" reflectud=\"true\"")),
			room("Box", at("Drone", 20, 200) + at("Bouncer", 100, 100) + at("Beacon", 199, 199) + at("Side", 120, 104) + at("Floor", 104, 120)));
		frames(9);
		// The bouncer from 100,100 stops at 104,104 with one of its two bounces used, though it
		// met both walls on one step.
		Assert.Equal(new float[] { 19, 199, 104, 104, 1 }, new float[] { find("Drone").X, find("Drone").Y, find("Bouncer").X, find("Bouncer").Y, data("Bouncer", 7) });
	}

	[Fact]
	public void MoveToTargetGoesOnAtItsSpeedAfterAFloorReflects()
	{
		// a pixel a frame down to the floor, which it meets at 24 on the 26th frame; it turns back up at once, for 5 frames
		string mover = state("Fly", ev("On Creation", change("SetTargetPosition", "0", "0", "Beacon")), "updatefunction=\"MoveToTarget\"");
		start(obj("Bouncer", mover, "inflictdamageas=\"1\" data4=\"1\" data7=\"1\"") + obj("Beacon", state("Glow", ""))
				+ obj("Floor", state("Hard", "", "collidable=\"true\" reflect=\"1\" reflectud=\"true\"")),
			room("Well", at("Bouncer", 0, 0) + at("Beacon", 0, 199) + at("Floor", 0, 40)));
		frames(30);
		Assert.Equal(new float[] { 0, 24 - 5, 0 }, new float[] { find("Bouncer").X, find("Bouncer").Y, data("Bouncer", 7) });
	}

	[Fact]
	public void SetTargetPositionScattersWithinTheGivenRange()
	{
		start(obj("Drone", state("Aim", ev("Bogus", change("SetTargetPosition", "0", "1", "Beacon")))) + obj("Beacon", state("Glow", "")),
			room("Sky", at("Drone", 0, 0) + at("Beacon", 50, 60)));
		for (int i = 0; i < 60; i++)
		{
			frame();
			// value2 of 1 keeps each frame's target Y within 1 of the beacon's 60.
			Assert.InRange(find("Drone").TargetY, 59, 61);
		}
	}

	[Fact]
	public void DistanceAngleFacingAndPositionFollowTheGeometry()
	{
		// the star is 50 above the eye; after moving 50 right it is up and to the left, 70.7 away
		string events = ev("DistanceLessThan", inc("2"), "data1=\"Star\" data2=\"60\"") + ev("DistanceGreaterThan", inc("3"), "data1=\"Star\" data2=\"60\"")
			+ ev("AngleToObject", inc("4"), "data1=\"Star\" data2=\"0\"") + ev("AngleToObject", inc("5"), "data1=\"Star\" data2=\"7\"")
			+ ev("NavigateRight", change("SetPosition", "50", "0", "", "inc=\"true\"") + change("SetFaceToTarget", "Star"))
			+ ev("NavigateDown", change("SetPosition", "10", "20") + change("ResetToPreviousPosition"));
		start(obj("Eye", state("Look", events)) + obj("Star", state("Shine", "")), room("Sky", at("Eye", 100, 100) + at("Star", 100, 50)));
		// In start's frame the star is 50 away, under 60, and straight above, matching angle 0 and
		// not 7.
		Assert.Equal(new float[] { 1, 0, 1, 0 }, new float[] { data("Eye", 2), data("Eye", 3), data("Eye", 4), data("Eye", 5) });
		frame("Right");
		// SetPosition with inc moves the eye by 50 to 150,100, and it turns UpLeft toward the
		// star.
		Assert.Equal(new object[] { 150, 100, Direction.Directions.UpLeft }, new object[] { find("Eye").X, find("Eye").Y, find("Eye").Face });
		frame();
		// Now past 60, the greater-than event counts and angle 7 matches instead of 0.
		Assert.Equal(new float[] { 2, 1, 2, 1 }, new float[] { data("Eye", 2), data("Eye", 3), data("Eye", 4), data("Eye", 5) });
		frame("Down");
		// ResetToPreviousPosition undoes the move to 10,20 made by the same event, so the eye
		// stays at 150,100.
		Assert.Equal(new int[] { 150, 100 }, new int[] { find("Eye").X, find("Eye").Y });
	}
}
