/*
 * Renders a number as a row of digit sprite frames on a room object, picking the value from global
 * game state, from per-level game state, or from a data slot of another named room object. The
 * object's state definition drives the choice: UpdateData1Hash selects the source and UpdateData2
 * holds a level number or a data index. Per-level sources get the level either from UpdateData2
 * parsed as an integer or, failing that, from a room object named by UpdateData2Hash through
 * getLevelNumber. The chosen value is then split into base-ten digits, and each digit becomes the
 * frame of one render slot of the current sprite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sce.PlayStation.Core;
using PSSRockBoshers.GameData.Room;



namespace PSSRockBoshers.GameData.Object
{
	/// <summary>
	/// Update handler that draws a numeric value as separate digit frames. It keeps no fields of
	/// its own; any per-instance state lives on the RoomObjectInstance it is given.
	/// </summary>
	class UpdateHandlerShowNumber : IUpdateHandler
	{
		public UpdateHandlerShowNumber ()
		{
		}
		
		/// <summary>
		/// Clears the per-instance fields that the fallback branch of handleUpdate fills in, so no
		/// earlier reference survives a reinit.
		/// </summary>
		public void init(RoomObjectInstance roomObjInst)
		{
			roomObjInst.updateHandlerRefObject = null;
			// -1 marks that no data index has been chosen yet; handleUpdate sets a real zero-based
			// index only when it finds a referenced object.
			roomObjInst.updateHandlerDataIndexToDisplay = -1;
		}
		
		/// <summary>
		/// Runs every frame. The value is looked up afresh on each call, so the digits follow
		/// changes in game state without any extra notification.
		/// </summary>
		public void handleUpdate( RoomObjectInstance roomObjInst, float deltaTime )
		{
			Profiler.startProfilingStage( 18 );
			
			// Stays 0 when no branch assigns it, for example when a per-level source has no
			// resolvable level, so the display then shows all zeros.
			int toDisplay = 0;
			int          levelNumber = -1;
			
			// TryParse writes 0 into levelNumber when it fails, so the value is reset to -1 here;
			// otherwise text that is not a number would quietly select level 0.
			if (int.TryParse( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2, out levelNumber)==false)
			{
				levelNumber = -1;
			}
			
			// Compared against the precomputed GameState hash constants in order; only the first
			// match is used, and any hash that matches none of them falls through to the
			// room-object lookup at the end.
			int dataNameHash = roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData1Hash;
			if (dataNameHash == GameState.gamestateleveltimeStringHashCode)
			{
				// LevelTime is truncated toward zero by the cast, so 12.9 displays as 12.
				toDisplay = (int) GameState.getInstance().LevelTime;
			}
			else if (dataNameHash == GameState.gamestategame1stplaythroughStringHashCode)
			{
				toDisplay = GameState.getInstance().getFirstPlayThrough();
			}
			else if (dataNameHash == GameState.gamestategamefinishedStringHashCode)
			{
				toDisplay =  GameState.getInstance().getCompletedGame() ;
			}			
			else if (dataNameHash == GameState.gamestategamesfxvolumeStringHashCode)
			{
				toDisplay = GameState.getInstance().getSFXVolume();
			}
			else if (dataNameHash == GameState.gamestategamemusicvolumeStringHashCode)
			{
				toDisplay = GameState.getInstance().getMusicVolume();
			}
			else if (dataNameHash == GameState.gamestategamerocketammoStringHashCode)
			{
				toDisplay = GameState.getInstance().getRocketAmmo();
			}
			else if (dataNameHash == GameState.gamestategamelaserammoStringHashCode)
			{
				toDisplay = GameState.getInstance().getLaserAmmo();
			}
			else if (dataNameHash == GameState.gamestategamepistolammoStringHashCode)
			{
				toDisplay = GameState.getInstance().getPistolAmmo();
			}
			else if (dataNameHash == GameState.gamestategamezombiemineammoStringHashCode)
			{
				toDisplay = GameState.getInstance().getZombieMineAmmo();
			}
			else if (dataNameHash == GameState.gamestategameselectedweaponindexStringHashCode)
			{
				toDisplay = GameState.getInstance().getSelectedWeaponIndex();
			}
			else if (dataNameHash == GameState.gamestategamecounter1StringHashCode)
			{
				toDisplay = GameState.getInstance().getGameCounter1();
			}
			else if (dataNameHash == GameState.gamestategamecounter2StringHashCode)
			{
				toDisplay = GameState.getInstance().getGameCounter2();
			}
			else if (dataNameHash == GameState.gamestategamecounter3StringHashCode)
			{
				toDisplay = GameState.getInstance().getGameCounter3();
			}
			else if (dataNameHash == GameState.gamestategamecounter4StringHashCode)
			{
				toDisplay = GameState.getInstance().getGameCounter4();
			}
			else if (dataNameHash == GameState.gamestategamecounter5StringHashCode)
			{
				toDisplay = GameState.getInstance().getGameCounter5();
			}
			else if (dataNameHash == GameState.gamestategamecounter6StringHashCode)
			{
				toDisplay = GameState.getInstance().getGameCounter6();
			}
			else if (dataNameHash == GameState.gamestategamecounter7StringHashCode)
			{
				toDisplay = GameState.getInstance().getGameCounter7();
			}
			else if (dataNameHash == GameState.gamestategamecounter8StringHashCode)
			{
				toDisplay = GameState.getInstance().getGameCounter8();
			}
			else if (dataNameHash == GameState.gamestategamecounter9StringHashCode)
			{
				toDisplay = GameState.getInstance().getGameCounter9();
			}
			else if (dataNameHash == GameState.gamestategamecounter10StringHashCode)
			{
				toDisplay = GameState.getInstance().getGameCounter10();
			}		
			else if (dataNameHash == GameState.gamestatelevelbesttimeStringHashCode)
			{
				// This same resolve-then-read pattern repeats in every per-level branch below: a
				// numeric UpdateData2 wins, otherwise UpdateData2Hash names a room object whose
				// data slot 9 supplies the level, and if both fail toDisplay is left at 0.
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					// The best time is truncated to whole units by the int cast, just as LevelTime
					// is above.
					toDisplay = (int) GameState.getInstance().getBestLevelTime( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelisbesttimeStringHashCode)
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getIsBestLevelTime( levelNumber );
				}
			}	
			else if (dataNameHash == GameState.gamestatelevelunlockedStringHashCode)
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getLevelUnlocked( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelspecialpickup1StringHashCode)
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getSpecialPickUp1( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelspecialpickup2StringHashCode)
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getSpecialPickUp2( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelspecialpickup3StringHashCode)
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getSpecialPickUp3( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelfinishedStringHashCode)
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getLevelFinished( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelcounter1StringHashCode )
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getLevelCounter1( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelcounter2StringHashCode)
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getLevelCounter2( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelcounter3StringHashCode)
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getLevelCounter3( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelcounter4StringHashCode)
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getLevelCounter4( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelcounter5StringHashCode )
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getLevelCounter5( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelcounter6StringHashCode)
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getLevelCounter6( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelcounter7StringHashCode)
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getLevelCounter7( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelcounter8StringHashCode )
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getLevelCounter8( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelcounter9StringHashCode )
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getLevelCounter9( levelNumber );
				}
			}
			else if (dataNameHash == GameState.gamestatelevelcounter10StringHashCode)
			{
				if (-1==levelNumber)
				{
					levelNumber = getLevelNumber( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash );
				}
				if (-1 != levelNumber)
				{
					toDisplay = GameState.getInstance().getLevelCounter10( levelNumber );
				}
			}
			else
			{
				// referencing some other object in the room, this can be flexible as we can reference any room object by name!
				List<RoomObjectInstance> foundObjects = RoomManager.getInstance().getRoomObjectInstanceByNameHash( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData1Hash );
				if (null != foundObjects && foundObjects.Count > 0) // take the first one if there are multiple by mistake
				{
					// The referenced object is stored on the instance, so it is looked up and
					// replaced again on every frame rather than cached.
					roomObjInst.updateHandlerRefObject = foundObjects[0];
					// UpdateData2 is read here as a one-based data index, so "1" selects Data[0].
					// int.Parse throws a FormatException if the text is not a number, unlike the
					// TryParse used for level numbers above.
					roomObjInst.updateHandlerDataIndexToDisplay = int.Parse( roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2 ) - 1;
					// The referenced object's float data value is truncated to an int before it is
					// split into digits.
					toDisplay = (int) roomObjInst.updateHandlerRefObject.ObjectInst.Data[ roomObjInst.updateHandlerDataIndexToDisplay ];
				}
			}
			
            int NumDigits = (int) roomObjInst.ObjectInst.Data[2];	// we store on the object data the number of digits to display so don't need a state per number requirements
            // Caps the digit count so the loop below never fills more than 10 render slots. A
            // count of 0 or less skips the loop entirely, and NumRenders is still set to that
            // value.
            if (NumDigits > 10) // unlikely to need more than 10 digits for score counter
            {
                NumDigits = 10;
            }
			
			// Animation is switched off so the frame chosen for each digit stays fixed instead of
			// being advanced by the sprite's own animation.
			roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.Animating = false;
            // Each render slot of the sprite draws one digit, so the number of slots equals the
            // number of digits shown.
            roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.NumRenders = NumDigits;
            // Fills the slots from the rightmost one leftwards. Example: 407 with 5 digits gives
            // slot 4=7, 3=0, 2=4, 1=0, 0=0, so it shows "00407". Digits above the width are
            // dropped, so 12345 shown with 3 digits appears as "345".
            int startingPow = NumDigits;
            while (startingPow > 0)
            {
                // need to compute each digit from smallest to highest
                int smallestDigit = toDisplay % 10;
                // note conveniently for what we need, this algorithm will zero out any leading unrequired digits for us
                // and really we dont use these digits anywhere but in the algorithm anyway ;)
                roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.SpriteFrame( startingPow-1, smallestDigit );

                // now divide everything down once for the next pow of 10
                toDisplay /= 10;
                // and take one from the starting pow position
                startingPow -= 1;
            }
			// Ends the profiling stage opened at the top of handleUpdate; every path through the
			// method reaches this line, so the start and end calls always pair up.
			Profiler.endProfilingStageInc( 18 );
		}
		
        /// <summary>
        /// Resolves a level number from a room object found by its name hash, returning -1 when no
        /// such object exists so that callers can tell "no level" apart from level 0.
        /// </summary>
        private int getLevelNumber( int objName )
        {
            int level = -1;

            // Searches only the instances held by the current RoomManager, so the result depends
            // on which room is loaded.
            List<RoomObjectInstance> foundObjects = RoomManager.getInstance().getRoomObjectInstanceByNameHash( objName );
            if (null != foundObjects && foundObjects.Count > 0) // take the first one if there are multiple by mistake
            {
                // Slot 9 of the found object's data holds the level number; the float is
                // truncated, so 3.7 becomes level 3.
                level = (int) foundObjects[0].ObjectInst.Data[9];
            }
            return level;
        }
	}
}
