/*
 * Fires when one chosen global game-state value equals zero. Data1StringHash selects the value:
 * first playthrough, game finished, the two volumes, the four ammo counts, the selected weapon
 * index, or one of ten game counters. The matching getter is compared with 0, and a hash that
 * matches none leaves the condition false. A single-shot event stops firing once it has been
 * processed.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionIsGameGlobalClear : IEventCondition
	{
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			if(false == (objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot))
			{
				// Stays false unless a branch both matches the hash and reads zero; e.g. a pistol
				// ammo of 3 leaves it false.
				bool isClear = false;
				
				int gsHash = objEventInst.ObjEventDef.Data1StringHash;
				if(GameState.gamestategame1stplaythroughStringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getFirstPlayThrough())
						isClear = true;
				}
				else if(GameState.gamestategamefinishedStringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getCompletedGame())
						isClear = true;
				}
				else if(GameState.gamestategamesfxvolumeStringHashCode == gsHash)
				{
					// Volumes count as clear only at exactly 0, since each branch tests only for
					// zero.
					if(0 == GameState.getInstance().getSFXVolume())
						isClear = true;
				}
				else if(GameState.gamestategamemusicvolumeStringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getMusicVolume())
						isClear = true;
				}
				else if(GameState.gamestategamerocketammoStringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getRocketAmmo())
						isClear = true;
				}
				else if(GameState.gamestategamelaserammoStringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getLaserAmmo())
						isClear = true;
				}
				else if(GameState.gamestategamepistolammoStringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getPistolAmmo())
						isClear = true;
				}
				else if(GameState.gamestategamezombiemineammoStringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getZombieMineAmmo())
						isClear = true;
				}
				else if(GameState.gamestategameselectedweaponindexStringHashCode == gsHash)
				{
					// A selected weapon index of 0 counts as clear, the same as an empty counter.
					if(0 == GameState.getInstance().getSelectedWeaponIndex())
						isClear = true;
				}
				else if(GameState.gamestategamecounter1StringHashCode == gsHash)
				{
					// Each counter branch reads only its own counter, and the first hash that
					// matches decides the result.
					if(0 == GameState.getInstance().getGameCounter1())
						isClear = true;
				}
				else if(GameState.gamestategamecounter2StringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getGameCounter2())
						isClear = true;
				}
				else if(GameState.gamestategamecounter3StringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getGameCounter3())
						isClear = true;
				}
				else if(GameState.gamestategamecounter4StringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getGameCounter4())
						isClear = true;
				}
				else if(GameState.gamestategamecounter5StringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getGameCounter5())
						isClear = true;
				}
				else if(GameState.gamestategamecounter6StringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getGameCounter6())
						isClear = true;
				}
				else if(GameState.gamestategamecounter7StringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getGameCounter7())
						isClear = true;
				}
				else if(GameState.gamestategamecounter8StringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getGameCounter8())
						isClear = true;
				}
				else if(GameState.gamestategamecounter9StringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getGameCounter9())
						isClear = true;
				}
				else if(GameState.gamestategamecounter10StringHashCode == gsHash)
				{
					if(0 == GameState.getInstance().getGameCounter10())
						isClear = true;
				}
				
				// Only a zero value marks the event processed; a non-zero value leaves a
				// single-shot event armed for later checks.
				if(isClear)
				{
					objEventInst.EventProcessed = true;
					return true;
				}
			}
			return false;
		}
	}
}
