/*
 * Writes one named global in the GameState singleton, chosen by comparing the change definition's
 * object-name hash against a fixed set of GameState hash constants. The definition's first integer
 * is either stored directly or, when the Inc or Dec flag is set, used as a delta on the global's
 * current value. The first-play-through and completed-game globals take only direct assignment.
 * The two volumes, four ammo counts, selected weapon index and ten game counters all support the
 * relative forms. A hash matching none of the constants changes nothing.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerSetGameGlobal : IChangeHandler
	{
		/// <summary>
		/// The triggering room object is never read; only the change definition decides which
		/// global changes and by how much.
		/// </summary>
		public void handleChange( RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst )
		{
			// set a game global
			int value = objChangeInst.ObjChangeDef.Value1Int;
			// Here ObjectNameHash names the target global rather than a room object. It must equal
			// one of the GameState hash codes exactly, or every branch is skipped without any
			// error.
			int hash = objChangeInst.ObjChangeDef.ObjectNameHash;
			int tempVal;
			
			
			// The branches form one if/else chain, so at most one global changes per call, and the
			// first matching constant wins.
			if( GameState.gamestategame1stplaythroughStringHashCode == hash )
			{
				// This global has no Inc/Dec handling, so the value is assigned as given even if
				// those flags are set.
				GameState.getInstance().setFirstPlayThrough( value );
			}
			else if( GameState.gamestategamefinishedStringHashCode == hash )
			{
				GameState.getInstance().setCompletedGame( value );
			}
			else if( GameState.gamestategamesfxvolumeStringHashCode == hash )
			{
				// For a relative update the current volume is read first so the delta applies to
				// it: volume 5 with Inc and value 2 stores 7, and with Dec stores 3.
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getSFXVolume();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					// Dec is tested after Inc and subtracts whatever value now holds. With both
					// flags set, volume 5 and value 2 become 5 + 2 = 7, then 5 − 7 = −2.
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				// This handler applies no bounds, so the computed value goes straight to
				// setSFXVolume; volume 1 with Dec and value 3 passes −2.
				GameState.getInstance().setSFXVolume( value );
			}
			else if( GameState.gamestategamemusicvolumeStringHashCode == hash )
			{
				// Music volume follows the same read-then-adjust rule as the SFX branch, including
				// the both-flags case.
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getMusicVolume();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setMusicVolume( value );
			}		
			else if( GameState.gamestategamerocketammoStringHashCode == hash )
			{
				// Ammo uses the same pattern. A Dec larger than the stock gives a negative count
				// here: 2 rockets with Dec and value 5 passes −3.
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getRocketAmmo();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setRocketAmmo( value );
			}	
			else if( GameState.gamestategamelaserammoStringHashCode == hash )
			{
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getLaserAmmo();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setLaserAmmo( value );
			}	
			else if( GameState.gamestategamepistolammoStringHashCode == hash )
			{
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getPistolAmmo();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setPistolAmmo( value );
			}
			else if( GameState.gamestategamezombiemineammoStringHashCode == hash )
			{
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getZombieMineAmmo();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setZombieMineAmmo( value );
			}
			else if( GameState.gamestategameselectedweaponindexStringHashCode == hash )
			{
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					// The weapon index is adjusted arithmetically with no wraparound, so an Inc of
					// 1 from the last index passes an index one past it.
					tempVal = GameState.getInstance().getSelectedWeaponIndex();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setSelectedWeaponIndex( value );
			}
			else if( GameState.gamestategamecounter1StringHashCode == hash )
			{
				// Counters 1 to 10 repeat the same read-modify-write sequence, and each branch
				// reads and writes only its own counter.
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getGameCounter1();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setGameCounter1( value );
			}
			else if( GameState.gamestategamecounter2StringHashCode == hash )
			{
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getGameCounter2();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setGameCounter2( value );
			}
			else if( GameState.gamestategamecounter3StringHashCode == hash )
			{
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getGameCounter3();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setGameCounter3( value );
			}
			else if( GameState.gamestategamecounter4StringHashCode == hash )
			{
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getGameCounter4();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setGameCounter4( value );
			}
			else if( GameState.gamestategamecounter5StringHashCode == hash )
			{
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getGameCounter5();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setGameCounter5( value );
			}
			else if( GameState.gamestategamecounter6StringHashCode == hash )
			{
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getGameCounter6();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setGameCounter6( value );
			}
			else if( GameState.gamestategamecounter7StringHashCode == hash )
			{
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getGameCounter7();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setGameCounter7( value );
			}
			else if( GameState.gamestategamecounter8StringHashCode == hash )
			{
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getGameCounter8();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setGameCounter8( value );
			}
			else if( GameState.gamestategamecounter9StringHashCode == hash )
			{
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getGameCounter9();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				GameState.getInstance().setGameCounter9( value );
			}
			else if( GameState.gamestategamecounter10StringHashCode == hash )
			{
				if( objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec )
				{
					tempVal = GameState.getInstance().getGameCounter10();

					if( objChangeInst.ObjChangeDef.Inc )
					{
						value = tempVal + value;
					}
					if( objChangeInst.ObjChangeDef.Dec )
					{
						value = tempVal - value;
					}
				}

				// With neither flag set, the value is stored unchanged, so a value of 0 resets
				// counter 10.
				GameState.getInstance().setGameCounter10( value );
			}
		}
	}
}
