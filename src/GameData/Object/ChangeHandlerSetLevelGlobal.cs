/*
 * Applies a change that writes one per-level value in the global game state. The level id comes
 * from the change's first string, either parsed as a number or, failing that, taken from another
 * room object found by name hash. The change's object name hash picks which level field to write,
 * and the second float value supplies the amount. Best time and the ten counters honour the Inc
 * and Dec flags by reading the stored value first, while the other fields are written directly. If
 * no level id is found, or the hash matches no field, nothing is written.
 */
using System;
using System.Collections.Generic;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerSetLevelGlobal : IChangeHandler
	{
		public void handleChange(RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
		{
			// -1 marks "no level id yet"; TryParse sets 0 on failure, so the reset below puts the
			// marker back.
			int levelId = -1;
			bool parseResult = Int32.TryParse(objChangeInst.ObjChangeDef.Value1String, out levelId);
			if(false == parseResult)
				levelId = -1;
			// Reached when the string is not a number or is literally "-1"; other negative numbers
			// such as "-3" skip the lookup and then fail the check below, so nothing is written.
			if(-1 == levelId)
			{
				// The string is treated as an object name instead; only the first match supplies
				// the id, read from slot 9 of its Data and cast to int, and with no match the id
				// stays -1.
				List<RoomObjectInstance> otherObjInstList = RoomManager.getInstance().getRoomObjectInstanceByNameHash(objChangeInst.ObjChangeDef.Value1StringHash);
				if(null != otherObjInstList && otherObjInstList.Count > 0)
				{
					levelId = (int)otherObjInstList[0].ObjectInst.Data[9];
				}
			}
			// Level 0 is accepted; only negative ids are rejected.
			if(levelId > -1)
			{
				// This is either the new value or, with Inc or Dec, the amount to add or subtract.
				float fvalue = objChangeInst.ObjChangeDef.Value2Float;
				int hashValue = objChangeInst.ObjChangeDef.ObjectNameHash;
				
				if(GameState.gamestatelevelbesttimeStringHashCode == hashValue)
				{
					// Inc and Dec make the write relative; e.g. a stored best time of 40.0 with
					// value 2.5 becomes 42.5 with Inc or 37.5 with Dec.
					if(objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec)
					{
						float currValue = GameState.getInstance().getBestLevelTime(levelId);
						if(objChangeInst.ObjChangeDef.Inc)
							fvalue = currValue + fvalue;
						if(objChangeInst.ObjChangeDef.Dec)
							fvalue = currValue - fvalue;
					}
					GameState.getInstance().setBestLevelTime(levelId, fvalue);
				}
				else if(GameState.gamestatelevelisbesttimeStringHashCode == hashValue)
				{
					// Flag-style fields take the float truncated toward zero, so 1.9 stores 1; Inc
					// and Dec are ignored for these fields.
					GameState.getInstance().setIsBestLevelTime(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelunlockedStringHashCode == hashValue)
				{
					GameState.getInstance().setLevelUnlocked(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelspecialpickup1StringHashCode == hashValue)
				{
					GameState.getInstance().setSpecialPickUp1(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelspecialpickup2StringHashCode == hashValue)
				{
					GameState.getInstance().setSpecialPickUp2(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelspecialpickup3StringHashCode == hashValue)
				{
					GameState.getInstance().setSpecialPickUp3(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelfinishedStringHashCode == hashValue)
				{
					GameState.getInstance().setLevelFinished(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelcounter1StringHashCode == hashValue)
				{
					// Counters are ints: the sum is formed as a float and truncated on store, e.g.
					// stored 5 with value 2.7 gives 7 with Inc (7.7) or 2 with Dec (2.3).
					if(objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec)
					{
						int currValue = GameState.getInstance().getLevelCounter1(levelId);
						if(objChangeInst.ObjChangeDef.Inc)
							fvalue = currValue + fvalue;
						if(objChangeInst.ObjChangeDef.Dec)
							fvalue = currValue - fvalue;
					}
					GameState.getInstance().setLevelCounter1(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelcounter2StringHashCode == hashValue)
				{
					// Counters 2 to 10 repeat the counter 1 pattern, each against its own getter
					// and setter.
					if(objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec)
					{
						int currValue = GameState.getInstance().getLevelCounter2(levelId);
						if(objChangeInst.ObjChangeDef.Inc)
							fvalue = currValue + fvalue;
						if(objChangeInst.ObjChangeDef.Dec)
							fvalue = currValue - fvalue;
					}
					GameState.getInstance().setLevelCounter2(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelcounter3StringHashCode == hashValue)
				{
					if(objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec)
					{
						int currValue = GameState.getInstance().getLevelCounter3(levelId);
						if(objChangeInst.ObjChangeDef.Inc)
							fvalue = currValue + fvalue;
						if(objChangeInst.ObjChangeDef.Dec)
							fvalue = currValue - fvalue;
					}
					GameState.getInstance().setLevelCounter3(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelcounter4StringHashCode == hashValue)
				{
					if(objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec)
					{
						int currValue = GameState.getInstance().getLevelCounter4(levelId);
						if(objChangeInst.ObjChangeDef.Inc)
							fvalue = currValue + fvalue;
						if(objChangeInst.ObjChangeDef.Dec)
							fvalue = currValue - fvalue;
					}
					GameState.getInstance().setLevelCounter4(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelcounter5StringHashCode == hashValue)
				{
					if(objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec)
					{
						int currValue = GameState.getInstance().getLevelCounter5(levelId);
						if(objChangeInst.ObjChangeDef.Inc)
							fvalue = currValue + fvalue;
						if(objChangeInst.ObjChangeDef.Dec)
							fvalue = currValue - fvalue;
					}
					GameState.getInstance().setLevelCounter5(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelcounter6StringHashCode == hashValue)
				{
					if(objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec)
					{
						int currValue = GameState.getInstance().getLevelCounter6(levelId);
						if(objChangeInst.ObjChangeDef.Inc)
							fvalue = currValue + fvalue;
						if(objChangeInst.ObjChangeDef.Dec)
							fvalue = currValue - fvalue;
					}
					GameState.getInstance().setLevelCounter6(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelcounter7StringHashCode == hashValue)
				{
					if(objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec)
					{
						int currValue = GameState.getInstance().getLevelCounter7(levelId);
						if(objChangeInst.ObjChangeDef.Inc)
							fvalue = currValue + fvalue;
						if(objChangeInst.ObjChangeDef.Dec)
							fvalue = currValue - fvalue;
					}
					GameState.getInstance().setLevelCounter7(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelcounter8StringHashCode == hashValue)
				{
					if(objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec)
					{
						int currValue = GameState.getInstance().getLevelCounter8(levelId);
						if(objChangeInst.ObjChangeDef.Inc)
							fvalue = currValue + fvalue;
						if(objChangeInst.ObjChangeDef.Dec)
							fvalue = currValue - fvalue;
					}
					GameState.getInstance().setLevelCounter8(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelcounter9StringHashCode == hashValue)
				{
					if(objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec)
					{
						int currValue = GameState.getInstance().getLevelCounter9(levelId);
						if(objChangeInst.ObjChangeDef.Inc)
							fvalue = currValue + fvalue;
						if(objChangeInst.ObjChangeDef.Dec)
							fvalue = currValue - fvalue;
					}
					GameState.getInstance().setLevelCounter9(levelId, (int)fvalue);
				}
				else if(GameState.gamestatelevelcounter10StringHashCode == hashValue)
				{
					if(objChangeInst.ObjChangeDef.Inc || objChangeInst.ObjChangeDef.Dec)
					{
						int currValue = GameState.getInstance().getLevelCounter10(levelId);
						if(objChangeInst.ObjChangeDef.Inc)
							fvalue = currValue + fvalue;
						if(objChangeInst.ObjChangeDef.Dec)
							fvalue = currValue - fvalue;
					}
					GameState.getInstance().setLevelCounter10(levelId, (int)fvalue);
				}
			}
		}
	}
}
