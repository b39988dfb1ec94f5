/*
 * Decides whether an object event's condition holds by checking that a per-level value in the
 * GameState singleton is set for a chosen level. The level comes from Data2String parsed as an
 * integer, or, when that yields -1, from element 9 of the Data of the first room object whose name
 * hash equals Data2StringHash, looked up through the RoomManager singleton. Data1StringHash picks
 * which per-level getter is called with that level. A set value marks the event instance processed
 * and returns true. A single-shot event is not evaluated again after that.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionIsLevelGlobalSet : IEventCondition
	{
		/// <summary>
		/// Returns true when a level is resolved and the chosen value is set. An unresolved level,
		/// an unknown hash or an unset value returns false with no change to the instance.
		/// </summary>
		public bool hasEventOccurred (RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			if (!
			objEventInst.EventProcessed || 
			!objEventInst.ObjEventDef.SingleShot)
			{
				bool conditionMatched = false;
				int levelNumber = -1;
				// A failed parse leaves 0 in levelNumber, so the value is forced back to -1. That
				// lets the name lookup run instead of testing level 0.
				if(!int.TryParse(objEventInst.ObjEventDef.Data2String, out levelNumber))
				{
					levelNumber = -1;
				}
				// Only exactly -1 leads to the lookup. Other negative parsed values, such as "-4",
				// are rejected by the level check below.
				if(-1 == levelNumber)
				{
					List<RoomObjectInstance> zoomToLevelRoomObjs = 
					RoomManager.getInstance().getRoomObjectInstanceByNameHash(objEventInst.ObjEventDef.Data2StringHash);
					// If no room object carries the name hash, the level stays -1 and the result
					// is false.
					if(null != zoomToLevelRoomObjs &&
					   zoomToLevelRoomObjs.Count > 0)
					{
						// When several objects share the name, only the first one's Data[9]
						// supplies the level, truncated by the int cast.
						levelNumber = (int)(zoomToLevelRoomObjs[0].ObjectInst.Data[9]);
					}
				}
				if(levelNumber > -1)
				{
					int globalNameStringHash = objEventInst.ObjEventDef.Data1StringHash;
					if(globalNameStringHash == GameState.gamestatelevelbesttimeStringHashCode)
					{
						// Best time and is-best use a strictly-positive test, while every later
						// branch uses a non-zero test. So -1 counts as set for a counter but not
						// for is-best. A negative best time is neither set here nor clear under
						// the matching zero test.
						if(GameState.getInstance().getBestLevelTime(levelNumber) > 0f)
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelisbesttimeStringHashCode)
					{
						if(GameState.getInstance().getIsBestLevelTime(levelNumber) > 0)
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelunlockedStringHashCode)
					{
						if(0 != GameState.getInstance().getLevelUnlocked(levelNumber))
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelspecialpickup1StringHashCode)
					{
						if(0 != GameState.getInstance().getSpecialPickUp1(levelNumber))
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelspecialpickup2StringHashCode)
					{
						if(0 != GameState.getInstance().getSpecialPickUp2(levelNumber))
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelspecialpickup3StringHashCode)
					{
						if(0 != GameState.getInstance().getSpecialPickUp3(levelNumber))
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelfinishedStringHashCode)
					{
						if(0 != GameState.getInstance().getLevelFinished(levelNumber))
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelcounter1StringHashCode)
					{
						if(0 != GameState.getInstance().getLevelCounter1(levelNumber))
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelcounter2StringHashCode)
					{
						if(0 != GameState.getInstance().getLevelCounter2(levelNumber))
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelcounter3StringHashCode)
					{
						if(0 != GameState.getInstance().getLevelCounter3(levelNumber))
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelcounter4StringHashCode)
					{
						if(0 != GameState.getInstance().getLevelCounter4(levelNumber))
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelcounter5StringHashCode)
					{
						if(0 != GameState.getInstance().getLevelCounter5(levelNumber))
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelcounter6StringHashCode)
					{
						if(0 != GameState.getInstance().getLevelCounter6(levelNumber))
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelcounter7StringHashCode)
					{
						if(0 != GameState.getInstance().getLevelCounter7(levelNumber))
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelcounter8StringHashCode)
					{
						if(0 != GameState.getInstance().getLevelCounter8(levelNumber))
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelcounter9StringHashCode)
					{
						if(0 != GameState.getInstance().getLevelCounter9(levelNumber))
							conditionMatched = true;
					}
					else if(globalNameStringHash == GameState.gamestatelevelcounter10StringHashCode)
					{
						if(0 != GameState.getInstance().getLevelCounter10(levelNumber))
							conditionMatched = true;
					}
				}
				// This stays false for an unresolved level, an unrecognised hash or an unset
				// value, and the event then does not fire.
				if(conditionMatched)
				{
					// The flag set here is what stops a single-shot event at the entry check on
					// later calls.
					objEventInst.EventProcessed = true;
					return true;
				}	
			}
			return false;
		}
	}
}
