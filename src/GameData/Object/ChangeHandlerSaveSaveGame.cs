/*
 * Serializes the game's persistent state into a flat binary file when this change handler fires.
 * The save path is opened with FileMode.Create, so any earlier file is emptied and fully
 * rewritten. It then writes seven blocks of 100 per-level values, followed by eighteen single
 * globals. Each value is turned into bytes by BitConverter, with no header, length or separator.
 * Because nothing in the stream marks where a field starts, the code that reads the file must take
 * the fields in exactly this order and with the same byte widths as the getters' return types.
 */
using System;
using System.IO;
using System.Text;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerSaveSaveGame : IChangeHandler
	{
		public struct SaveGameData
		{
			public string test;
		}
		
		/// <summary>
		/// Neither argument is read: every value comes from the GameState singleton, so the file
		/// holds the global state at the moment the change fires.
		/// </summary>
		public void handleChange( RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst )
		{
			// The using block disposes the stream even if a write throws. A failure partway still
			// leaves a shortened file, because Create already emptied it.
			using( FileStream SaveFile = File.Open( "/Documents/savegame.dat", FileMode.Create) )
			{
				int i;
				
				// Level indices 0 through 99 are written for each block. Since getBestLevelTime
				// returns a float, this first block is 100 × 4 = 400 bytes.
				for( i = 0; i < 100; i++ )
				{
					byte[] barray = BitConverter.GetBytes( GameState.getInstance().getBestLevelTime( i ) );
					SaveFile.Write( barray, 0, barray.Length );
				}
				for( i = 0; i < 100; i++ )
				{
					// The best-time flags follow right after the 100 times, so a reader finds this
					// block at an offset equal to the first block's size.
					byte[] barray = BitConverter.GetBytes( GameState.getInstance().getIsBestLevelTime( i ) );
					SaveFile.Write( barray, 0, barray.Length );
				}
				for( i = 0; i < 100; i++ )
				{
					byte[] barray = BitConverter.GetBytes( GameState.getInstance().getLevelUnlocked( i ) );
					SaveFile.Write( barray, 0, barray.Length );
				}
				for( i = 0; i < 100; i++ )
				{
					byte[] barray = BitConverter.GetBytes( GameState.getInstance().getSpecialPickUp1( i ) );
					SaveFile.Write( barray, 0, barray.Length );
				}
				for( i = 0; i < 100; i++ )
				{
					byte[] barray = BitConverter.GetBytes( GameState.getInstance().getSpecialPickUp2( i ) );
					SaveFile.Write( barray, 0, barray.Length );
				}
				for( i = 0; i < 100; i++ )
				{
					byte[] barray = BitConverter.GetBytes( GameState.getInstance().getSpecialPickUp3( i ) );
					SaveFile.Write( barray, 0, barray.Length );
				}

				for( i = 0; i < 100; i++ )
				{
					byte[] barray = BitConverter.GetBytes( GameState.getInstance().getLevelFinished( i ) );
					SaveFile.Write( barray, 0, barray.Length );
				}

				// save game globals.
				{
					// The globals are written once each, after all seven level blocks, in this
					// fixed order. Inserting, removing or reordering one shifts the offset of
					// every later field.
					byte[] barray = BitConverter.GetBytes( GameState.getInstance().getFirstPlayThrough() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getCompletedGame() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getSFXVolume() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getMusicVolume() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getRocketAmmo() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getLaserAmmo() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getPistolAmmo() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getZombieMineAmmo() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getSelectedWeaponIndex() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getGameCounter1() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getGameCounter2() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getGameCounter3() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getGameCounter4() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getGameCounter5() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getGameCounter6() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getGameCounter7() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getGameCounter8() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getGameCounter9() );
					SaveFile.Write( barray, 0, barray.Length );
					
					barray = BitConverter.GetBytes( GameState.getInstance().getGameCounter10() );
					SaveFile.Write( barray, 0, barray.Length );
				}
				
				SaveFile.Close();
			}
		}
	}
}
