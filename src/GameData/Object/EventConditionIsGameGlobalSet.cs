/*
 * Decides whether an object event's condition holds by checking that one game-wide value from the
 * GameState singleton counts as set, meaning strictly greater than zero. Only Data1StringHash on
 * the event definition is read; it is matched against GameState hash constants to pick the getter,
 * and no comparison value is taken from the definition. On success the event instance is marked
 * processed and true is returned. A single-shot event stops being evaluated after that, while an
 * event that is not single-shot is checked again on each call.
 */
using System;
using Sce.PlayStation.Core;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionIsGameGlobalSet : IEventCondition
	{
		/// <summary>
		/// Returns true when the selected global is above zero. Zero, a negative value or an
		/// unknown hash returns false and leaves EventProcessed as it was.
		/// </summary>
		public bool hasEventOccurred (RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			// A single-shot event that has already fired bypasses the test and returns false.
			if (!
			objEventInst.EventProcessed || 
			!objEventInst.ObjEventDef.SingleShot)
			{
				bool conditionMatched = false;
				// The hash chooses the global, and only the first branch with a matching constant
				// runs.
				int globalNameStringHash = objEventInst.ObjEventDef.Data1StringHash;
				if(globalNameStringHash == GameState.gamestategame1stplaythroughStringHashCode)
				{
					// "Set" means strictly positive here. A counter of -2 is treated the same as 0
					// and does not satisfy the condition.
					if(GameState.getInstance().getFirstPlayThrough() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamefinishedStringHashCode)
				{
					if(GameState.getInstance().getCompletedGame() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamesfxvolumeStringHashCode)
				{
					if(GameState.getInstance().getSFXVolume() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamemusicvolumeStringHashCode)
				{
					if(GameState.getInstance().getMusicVolume() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamerocketammoStringHashCode)
				{
					if(GameState.getInstance().getRocketAmmo() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamelaserammoStringHashCode)
				{
					if(GameState.getInstance().getLaserAmmo() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamepistolammoStringHashCode)
				{
					if(GameState.getInstance().getPistolAmmo() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamezombiemineammoStringHashCode)
				{
					if(GameState.getInstance().getZombieMineAmmo() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategameselectedweaponindexStringHashCode)
				{
					if(GameState.getInstance().getSelectedWeaponIndex() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter1StringHashCode)
				{
					if(GameState.getInstance().getGameCounter1() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter2StringHashCode)
				{
					if(GameState.getInstance().getGameCounter2() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter3StringHashCode)
				{
					if(GameState.getInstance().getGameCounter3() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter4StringHashCode)
				{
					if(GameState.getInstance().getGameCounter4() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter5StringHashCode)
				{
					if(GameState.getInstance().getGameCounter5() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter6StringHashCode)
				{
					if(GameState.getInstance().getGameCounter6() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter7StringHashCode)
				{
					if(GameState.getInstance().getGameCounter7() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter8StringHashCode)
				{
					if(GameState.getInstance().getGameCounter8() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter9StringHashCode)
				{
					if(GameState.getInstance().getGameCounter9() > 0)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter10StringHashCode)
				{
					if(GameState.getInstance().getGameCounter10() > 0)
						conditionMatched = true;
				}
				// No branch matching the hash leaves this false, so the event does not fire.
				if(conditionMatched)
				{
					// The flag written here is what the entry check uses to stop a single-shot
					// event from repeating.
					objEventInst.EventProcessed = true;
					return true;
				}
			}
			return false;
		}
	}
}
