/*
 * Fires unconditionally: a repeating event reports true on every check, and a single-shot event
 * only until its first firing marks it processed.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionBogus : IEventCondition
	{
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			if(false == (objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot))
			{
				objEventInst.EventProcessed = true;
				return true;
			}
			return false;
		}
	}
}
