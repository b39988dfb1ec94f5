/*
 * Drives a five-sprite counter display that is refreshed from its source on every update. The
 * current state's UpdateData1Hash picks the source: a matching GameState hash constant selects a
 * global or per-level value. Any other hash names a room object whose Data array is read.
 * UpdateData2 supplies a level number or a one-based data index. Per-level values may instead take
 * their level from Data[9] of the object that UpdateData2 names. The value is drawn as two minute
 * digits, a separator frame and two second digits.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace PSSRockBoshers.GameData.Object
{
    class UpdateHandlerShowTimer : IUpdateHandler
    {
        /// <summary>
        /// Clears the cached source object and data index. handleUpdate sets them only in its
        /// fallback branch, so otherwise they stay null and -1.
        /// </summary>
        public void init(Room.RoomObjectInstance roomObjInst)
        {
            roomObjInst.updateHandlerRefObject = null;
            roomObjInst.updateHandlerDataIndexToDisplay = -1;
        }
        
        /// <summary>
        /// deltaTime is unused because every value is read fresh from its source on each call
        /// instead of being accumulated here.
        /// </summary>
        public void handleUpdate(Room.RoomObjectInstance roomObjInst, float deltaTime)
        {
            // The profiling stage opened here is closed on the method's last line, so both calls
            // need to stay paired around all of the work.
            Profiler.startProfilingStage(19);
            // Stays 0 when no source matches or no level can be resolved, which the display shows
            // as 00:00.
            int nTimeToDisplay = 0;
            int nForceLevel = -1;
            // int.TryParse writes 0 on failure. Without the reset to -1, a non-numeric UpdateData2
            // would select level 0 instead of falling back to getLevelNumber.
            if ( int.TryParse(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2, out nForceLevel) == false )
            {
                nForceLevel = -1;
            }

            // A single comparison chain picks the source. The earlier branches read values that
            // need no level, and the later ones read per-level arrays.
            int nUpdateData1Hash = roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData1Hash;
            if ( nUpdateData1Hash == GameState.gamestateleveltimeStringHashCode )
            {
                // LevelTime is truncated toward zero by the cast, so 65.9 seconds is shown as
                // 01:05.
                nTimeToDisplay = (int)GameState.getInstance().LevelTime;
            }
            else if ( nUpdateData1Hash == GameState.gamestategame1stplaythroughStringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getFirstPlayThrough();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamefinishedStringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getCompletedGame();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamesfxvolumeStringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getSFXVolume();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamemusicvolumeStringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getMusicVolume();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamerocketammoStringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getRocketAmmo();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamelaserammoStringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getLaserAmmo();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamepistolammoStringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getPistolAmmo();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamezombiemineammoStringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getZombieMineAmmo();
            }
            else if ( nUpdateData1Hash == GameState.gamestategameselectedweaponindexStringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getSelectedWeaponIndex();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamecounter1StringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getGameCounter1();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamecounter2StringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getGameCounter2();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamecounter3StringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getGameCounter3();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamecounter4StringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getGameCounter4();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamecounter5StringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getGameCounter5();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamecounter6StringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getGameCounter6();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamecounter7StringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getGameCounter7();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamecounter8StringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getGameCounter8();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamecounter9StringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getGameCounter9();
            }
            else if ( nUpdateData1Hash == GameState.gamestategamecounter10StringHashCode )
            {
                nTimeToDisplay = GameState.getInstance().getGameCounter10();
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelbesttimeStringHashCode )
            {
                // A numeric UpdateData2 takes precedence. Only when it failed to parse is the
                // level looked up through the object named by UpdateData2.
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                // If neither route yields a level, the display keeps 0 instead of asking for level
                // -1.
                if ( -1 != nForceLevel )
                {
                    // Best times are floats and are truncated the same way as LevelTime.
                    nTimeToDisplay = (int)GameState.getInstance().getBestLevelTime(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelisbesttimeStringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getIsBestLevelTime(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelunlockedStringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getLevelUnlocked(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelspecialpickup1StringHashCode )
            {
                // This branch and each per-level branch after it resolve the level exactly as the
                // best-time branch does before reading their own array.
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getSpecialPickUp1(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelspecialpickup2StringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getSpecialPickUp2(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelspecialpickup3StringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getSpecialPickUp3(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelfinishedStringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getLevelFinished(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelcounter1StringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    // Per-level counters 1 to 10 are read through separate getters, each given the
                    // resolved level.
                    nTimeToDisplay = GameState.getInstance().getLevelCounter1(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelcounter2StringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getLevelCounter2(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelcounter3StringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getLevelCounter3(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelcounter4StringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getLevelCounter4(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelcounter5StringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getLevelCounter5(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelcounter6StringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getLevelCounter6(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelcounter7StringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getLevelCounter7(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelcounter8StringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getLevelCounter8(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelcounter9StringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getLevelCounter9(nForceLevel);
                }
            }
            else if ( nUpdateData1Hash == GameState.gamestatelevelcounter10StringHashCode )
            {
                if ( -1 == nForceLevel )
                {
                    nForceLevel = getLevelNumber(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2Hash);
                }

                if ( -1 != nForceLevel )
                {
                    nTimeToDisplay = GameState.getInstance().getLevelCounter10(nForceLevel);
                }
            }
            else
            {
                // Any hash not matched above is treated as the name hash of a room object, and
                // only the first instance in the returned list is read.
                List<Room.RoomObjectInstance> objInstList = Room.RoomManager.getInstance().getRoomObjectInstanceByNameHash(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData1Hash);
                if ( objInstList != null && objInstList.Count > 0 )
                {
                    // The chosen source object and index are stored on the instance after this
                    // update; init is what clears them.
                    roomObjInst.updateHandlerRefObject = objInstList[0];
                    // UpdateData2 is one-based here, so a value of 3 reads Data[2].
                    roomObjInst.updateHandlerDataIndexToDisplay = int.Parse(roomObjInst.ObjectInst.CurrentStateInst.ObjStateDef.UpdateData2)-1;
                    // The Data entry is cast to int, which drops any fraction before the digits
                    // are split.
                    nTimeToDisplay = (int)roomObjInst.updateHandlerRefObject.ObjectInst.Data[roomObjInst.updateHandlerDataIndexToDisplay];
                }
            }

            // Five renders in total: minute tens, minute ones, separator, second tens, second
            // ones.
            int nDigitsToShow = 5;

            // Animation is switched off and the render count fixed before a frame is assigned to
            // each render.
            roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.Animating = false; 
			roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.NumRenders = nDigitsToShow;
            // For example, a value of 125 gives 2 minutes and 5 seconds, so renders 0 to 4 get
            // frames 0, 2, 10, 0, 5.
            int nMinutes = nTimeToDisplay / 60;
            // Fills render 1 and then render 0, starting from the lowest digit. Only two minute
            // digits fit, so 6000 seconds (100 minutes) shows its minutes as 00.
            for(int nCnt=(2-1) ; nCnt>=0 ; --nCnt)
            {
                int nTemp = nMinutes%10;
                roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.SpriteFrame(nCnt, nTemp);
                nMinutes /= 10;
            }
            // Render 2 always gets frame 10, one past the digit frames 0 to 9, placed between the
            // minute and second pairs.
            roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.SpriteFrame(2, 10);
            // For a non-negative total the remainder is 0 to 59, so two digits always cover the
            // seconds.
            int nSeconds = nTimeToDisplay%60;
            for(int nCnt=(2-1) ; nCnt>=0 ; --nCnt)
            {
                int nTemp = nSeconds%10;
                // The offset of 3 puts second tens on render 3 and second ones on render 4.
                roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.SpriteFrame((3+nCnt), nTemp);
                nSeconds /= 10;
            }

            Profiler.endProfilingStageInc(19);
        }

        /// <summary>
        /// Finds a level number through another room object. It looks objects up by name hash and
        /// returns Data[9] of the first match, truncated to int, or -1 when none is found.
        /// </summary>
        private int getLevelNumber(int objName)
        {
            int nForceLevel = -1;
            List<Room.RoomObjectInstance> objInstList = Room.RoomManager.getInstance().getRoomObjectInstanceByNameHash(objName);
            if ( objInstList != null && objInstList.Count > 0 )
            {
                // Only the first instance with that name is used; any others sharing the name hash
                // are ignored.
                nForceLevel = (int)(objInstList[0].ObjectInst.Data[9]);
            }
            return nForceLevel;
        }
    }
}
