/*
 * Fires when the global game state reports GameComplete; a single-shot event fires only the first
 * time, a repeating one on every check while it holds.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionGameComplete : IEventCondition
	{
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			if(false == (objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot))
			{
				if(GameState.getInstance().GameComplete)
				{
					objEventInst.EventProcessed = true;
					return true;
				}
			}
			return false;
		}
	}
}
