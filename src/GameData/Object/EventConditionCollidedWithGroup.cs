/*
 * Fires when the object has collided and its CollidedWith bits share a set bit with the event's
 * OnDamageFrom mask, e.g. 0b0110 & 0b0010 is non-zero; single-shot events fire once.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionCollidedWithGroup : IEventCondition
	{
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			if(false == (objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot))
			{
				if(roomObjInst.hasCollided && 0 != (roomObjInst.CollidedWith & objEventInst.ObjEventDef.OnDamageFrom))
				{
					objEventInst.EventProcessed = true;
					return true;
				}
			}
			return false;
		}
	}
}
