/*
 * Fires when any room object with the event's target name hash is farther than Data2Float from
 * this object; an absent or empty target list never fires, and single-shot events fire once.
 */
using System;
using System.Collections.Generic;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionDistanceGreaterThan : IEventCondition
	{
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			if(false == (objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot))
			{
				List<RoomObjectInstance> targetObjInstList = RoomManager.getInstance().getRoomObjectInstanceByNameHash(objEventInst.ObjEventDef.Data1StringHash);
				float distTarget = objEventInst.ObjEventDef.Data2Float;
				if(null != targetObjInstList)
				{
					for(int i = 0; i < targetObjInstList.Count; ++i)
					{
						RoomObjectInstance targetObjInst = targetObjInstList[i];
						float distance = (targetObjInst.X - roomObjInst.X) * (targetObjInst.X - roomObjInst.X) +
										 (targetObjInst.Y - roomObjInst.Y) * (targetObjInst.Y - roomObjInst.Y);
						
						// Squared distance is compared with the squared threshold, avoiding a
						// square root: an offset of (3, 4) gives 25 > 16, so it fires for
						// threshold 4; a negative threshold squares the same as its positive.
						if(distance > distTarget*distTarget)
						{
							objEventInst.EventProcessed = true;
							return true;
						}
					}
				}
			}
			
			return false;
		}
	}
}
