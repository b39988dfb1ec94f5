/*
 * Fires while the object's isFiringBRocket flag is set; a single-shot event fires only the first
 * time, a repeating one on every check where the flag holds.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionFiringSecondaryRocket : IEventCondition
	{
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			if(false == (objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot))
			{
				if(roomObjInst.isFiringBRocket)
				{
					objEventInst.EventProcessed = true;
					return true;
				}
			}
			return false;
		}
	}
}
