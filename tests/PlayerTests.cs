/*
 * Drives the PlayerMove handler through one shared Player definition whose firing events count
 * shots per weapon in registers 2 to 5. The weapon index and ammo live on the shared GameState and
 * are set before each frame of pad input. Results are read from position, facing, drawn texture
 * rectangles, the registers and the ammo left.
 */
using PSSRockBoshers.GameData;
using Xunit;
using static Game;

// The PlayerMove update handler: pad movement, facing and walk frames, firing and weapon choice
public class PlayerTests
{
	static string inc(string register)
	{
		return change("Update Data Register " + register, "1", "", "", "inc=\"true\"");
	}

	/// <summary>
	/// NavigatePause starts timers 1 and 2 for ten seconds; while they run, the pistol and rocket
	/// fire nothing in the weapon test.
	/// </summary>
	static readonly string player = obj("Player", state("Walk", ev("FiringPrimary", inc("2")) + ev("FiringSecondaryRocket", inc("3")) + ev("FiringSecondaryLaser", inc("4"))
		+ ev("FiringSecondaryZombieMine", inc("5")) + ev("NavigatePause", change("StartTimer", "1", "10") + change("StartTimer", "2", "10")), "updatefunction=\"PlayerMove\"", "player"));

	static GameState game = GameState.getInstance();

	[Fact]
	public void ThePadMovesFacesAndAnimatesThePlayerAndTheRightStickFires()
	{
		start(player, room("Maze", at("Player", 100, 100)));
		game.setSelectedWeaponIndex(0);
		game.setPistolAmmo(5);
		frames(30, "Right");
		// one pixel each 1/30 s; facing right (third of eight directions, two frames each), second walk frame
		Assert.Equal(new object[] { 130, 100, Direction.Directions.Right }, new object[] { find("Player").X, find("Player").Y, find("Player").Face });
		Assert.Contains(" player.png 420,232,32,32@80,0", render());
		frame("rx=-0.9 ry=-0.9");
		frame();
		Assert.Equal(new object[] { 1.0f, Direction.Directions.UpLeft }, new object[] { data("Player", 2), find("Player").Face });
		// u 224 is 16 × 14, the first frame of UpLeft, the last direction; register 2 shows one
		// pistol shot.
		Assert.Contains(" player.png 420,232,32,32@224,0", render());
	}

	[Fact]
	public void ThePlayerSlidesPastTheEdgeOfADoorway()
	{
		// the gap is 96-112 high; the player's collision box (2,2 12x12) starts at 94, two pixels too high
		start(player + obj("Wall", state("Solid", "", "collidable=\"true\"")), room("Maze", at("Player", 120, 92) + at("Wall", 140, 80) + at("Wall", 140, 112)));
		// The player slides 2 pixels down to bring its box to 96, and those frames of sliding cost
		// two pixels of the 40 to the right: 120 + 40 − 2 = 158.
		frames(40, "Right");
		Assert.Equal(new int[] { 158, 94 }, new int[] { find("Player").X, find("Player").Y });
	}

	[Fact]
	public void OnlyTheSelectedWeaponFiresWithAmmoAndItsTimerStopped()
	{
		start(player, room("Maze", at("Player", 100, 100)));
		game.setSelectedWeaponIndex(0);
		game.setPistolAmmo(0);
		frame("rx=0.9");
		game.setPistolAmmo(3);
		frame("rx=0.9");
		// Start runs timers 1 and 2, so the next pistol shot is refused and its ammo stays 2.
		frame("Start");
		frame("rx=0.9");
		game.setSelectedWeaponIndex(1);
		game.setRocketAmmo(0);
		frame("rx=0.9");
		game.setRocketAmmo(2);
		frame("rx=0.9");
		game.setSelectedWeaponIndex(2);
		game.setLaserAmmo(1);
		frame("rx=0.9");
		game.setSelectedWeaponIndex(3);
		// Ammo of -1 still fires and is not used up.
		game.setZombieMineAmmo(-1);
		frame("rx=0.9");
		Assert.Equal(new float[] { 1, 0, 1, 1 }, new float[] { data("Player", 2), data("Player", 3), data("Player", 4), data("Player", 5) });
		Assert.Equal(new int[] { 2, 2, 0, -1 }, new int[] { game.getPistolAmmo(), game.getRocketAmmo(), game.getLaserAmmo(), game.getZombieMineAmmo() });
	}

	[Fact]
	public void EachShotUsesUpOneOfALimitedAmmo()
	{
		start(player, room("Maze", at("Player", 100, 100)));
		game.setPistolAmmo(5);
		game.setRocketAmmo(5);
		game.setLaserAmmo(5);
		game.setZombieMineAmmo(5);
		for (int weapon = 0; weapon < 4; weapon++)
		{
			game.setSelectedWeaponIndex(weapon);
			frame("rx=0.9");
		}
		Assert.Equal(new int[] { 4, 4, 4, 4 }, new int[] { game.getPistolAmmo(), game.getRocketAmmo(), game.getLaserAmmo(), game.getZombieMineAmmo() });
	}

	[Fact]
	public void LAndRSkipWeaponsWithoutAmmo()
	{
		start(player, room("Maze", at("Player", 100, 100)));
		game.setSelectedWeaponIndex(-1);
		game.setLaserAmmo(3);
		// The expected choices need pistol and rocket ammo empty here: R finds the laser, L from
		// it wraps back to the zombie mine at -1, and with no ammo anywhere R gives -1.
		game.setZombieMineAmmo(-1);
		int[] chosen = new int[3];
		frame("R");
		chosen[0] = game.getSelectedWeaponIndex();
		frame();
		frame("L");
		chosen[1] = game.getSelectedWeaponIndex();
		game.setLaserAmmo(0);
		game.setZombieMineAmmo(0);
		frame();
		frame("R");
		chosen[2] = game.getSelectedWeaponIndex();
		Assert.Equal(new int[] { 2, 3, -1 }, chosen);
	}
}
