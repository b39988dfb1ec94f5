/*
 * Decides whether an object event's condition holds by testing that one game-wide value from the
 * GameState singleton is strictly greater than a number on the event definition. Data1StringHash
 * on the definition selects the value through a chain of comparisons against GameState hash
 * constants, and Data2Float supplies the threshold. A match sets EventProcessed on the event
 * instance and returns true. That flag stops a single-shot event from being evaluated again, while
 * an event that is not single-shot is re-tested on each call.
 */
using System;
using Sce.PlayStation.Core;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionIsGameGlobalGreaterThan : IEventCondition
	{
		/// <summary>
		/// Yields true when the chosen value exceeds the threshold. A value equal to or below it,
		/// or a hash that matches no branch, yields false and leaves the instance's state as it
		/// was.
		/// </summary>
		public bool hasEventOccurred (RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			// A processed single-shot event skips evaluation entirely. Unprocessed events and
			// repeating events fall through to the comparison.
			if (!
			objEventInst.EventProcessed || 
			!objEventInst.ObjEventDef.SingleShot)
			{
				bool conditionMatched = false;
				// The comparison is strict. With a threshold of 5, rocket ammo of 5 does not
				// match, but rocket ammo of 6 does.
				float compareData = objEventInst.ObjEventDef.Data2Float;
				// The hash of the global's name picks the getter. Only the first branch whose
				// constant equals it is evaluated.
				int globalNameStringHash = objEventInst.ObjEventDef.Data1StringHash;
				if(globalNameStringHash == GameState.gamestategame1stplaythroughStringHashCode)
				{
					if(GameState.getInstance().getFirstPlayThrough() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamefinishedStringHashCode)
				{
					if(GameState.getInstance().getCompletedGame() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamesfxvolumeStringHashCode)
				{
					if(GameState.getInstance().getSFXVolume() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamemusicvolumeStringHashCode)
				{
					if(GameState.getInstance().getMusicVolume() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamerocketammoStringHashCode)
				{
					if(GameState.getInstance().getRocketAmmo() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamelaserammoStringHashCode)
				{
					if(GameState.getInstance().getLaserAmmo() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamepistolammoStringHashCode)
				{
					if(GameState.getInstance().getPistolAmmo() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamezombiemineammoStringHashCode)
				{
					if(GameState.getInstance().getZombieMineAmmo() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategameselectedweaponindexStringHashCode)
				{
					if(GameState.getInstance().getSelectedWeaponIndex() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter1StringHashCode)
				{
					if(GameState.getInstance().getGameCounter1() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter2StringHashCode)
				{
					if(GameState.getInstance().getGameCounter2() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter3StringHashCode)
				{
					if(GameState.getInstance().getGameCounter3() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter4StringHashCode)
				{
					if(GameState.getInstance().getGameCounter4() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter5StringHashCode)
				{
					if(GameState.getInstance().getGameCounter5() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter6StringHashCode)
				{
					if(GameState.getInstance().getGameCounter6() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter7StringHashCode)
				{
					if(GameState.getInstance().getGameCounter7() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter8StringHashCode)
				{
					if(GameState.getInstance().getGameCounter8() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter9StringHashCode)
				{
					if(GameState.getInstance().getGameCounter9() > compareData)
						conditionMatched = true;
				}
				else if(globalNameStringHash == GameState.gamestategamecounter10StringHashCode)
				{
					if(GameState.getInstance().getGameCounter10() > compareData)
						conditionMatched = true;
				}
				// This remains false if the hash matched none of the known globals, so such an
				// event never reports true.
				if(conditionMatched)
				{
					// Once this is set, a single-shot event is blocked by the entry test on every
					// later call.
					objEventInst.EventProcessed = true;
					return true;
				}
			}
			return false;
		}
	}
}
