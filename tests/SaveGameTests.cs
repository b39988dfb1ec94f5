/*
 * Sets every saved GameState value away from its default, then drives save, load and delete
 * through events, checking the file and the values read back.
 */
using System;
using System.IO;
using System.Linq;
using PSSRockBoshers.GameData;
using Xunit;
using static Game;

// The save game in /Documents/savegame.dat
public class SaveGameTests
{
	static GameState game = GameState.getInstance();

	/// <summary>
	/// Nineteen values, the first seven each read at one level index.
	/// </summary>
	static int[] values()
	{
		return new int[] { (int)game.getBestLevelTime(99), game.getIsBestLevelTime(1), game.getLevelUnlocked(2), game.getSpecialPickUp1(3), game.getSpecialPickUp2(4),
			game.getSpecialPickUp3(5), game.getLevelFinished(6), game.getFirstPlayThrough(), game.getCompletedGame(), game.getSFXVolume(), game.getMusicVolume(),
			game.getRocketAmmo(), game.getLaserAmmo(), game.getPistolAmmo(), game.getZombieMineAmmo(), game.getSelectedWeaponIndex(), game.getGameCounter1(),
			game.getGameCounter5(), game.getGameCounter10() };
	}

	static void play()
	{
		game.setBestLevelTime(99, 12.0f); game.setIsBestLevelTime(1, 1); game.setLevelUnlocked(2, 1); game.setSpecialPickUp1(3, 1); game.setSpecialPickUp2(4, 1);
		game.setSpecialPickUp3(5, 1); game.setLevelFinished(6, 1); game.setFirstPlayThrough(1); game.setCompletedGame(1); game.setSFXVolume(3); game.setMusicVolume(4);
		game.setRocketAmmo(6); game.setLaserAmmo(7); game.setPistolAmmo(8); game.setZombieMineAmmo(9); game.setSelectedWeaponIndex(2); game.setGameCounter1(11);
		game.setGameCounter5(15); game.setGameCounter10(20);
	}

	[Fact]
	public void SaveLoadAndDeleteTheSaveGame()
	{
		string file = Path.Combine(Documents, "savegame.dat");
		// Deleting first makes the first load find no file.
		File.Delete(file);
		start(obj("Disk", state("Idle", ev("NavigateUp", change("SaveSaveGame")) + ev("NavigateDown", change("LoadSaveGame")) + ev("NavigateLeft", change("DeleteSaveGame")))),
			room("Options", at("Disk", 0, 0)));

		// with no file, loading changes nothing
		play();
		int[] played = values();
		frame("Down");
		Assert.Equal(played, values());

		frame("Up");
		// The file holds 2876 bytes: 7 × 100 × 4 + 19 × 4.
		Assert.Equal(7 * 100 * 4 + 19 * 4, new FileInfo(file).Length);
		game.resetFromDeletedGameSave();
		game.setSFXVolume(1);
		// Volumes set to 1 must come back from the file as 3 and 4.
		game.setMusicVolume(1);
		frame("Down");
		Assert.Equal(played, values());

		frame("Left");
		Assert.False(File.Exists(file));
		// Delete sets values to 0 and the ammo and weapon index to -1, but keeps the volumes
		// loaded earlier.
		Assert.Equal(new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 3, 4, -1, -1, -1, -1, -1, 0, 0, 0 }, values());
	}
}
