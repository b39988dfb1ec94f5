/*
 * Reports the event when the room object's animation has finished, and marks the event as
 * processed.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object 
{
		public class EventConditionAnimationEnd : IEventCondition 
		{
				public bool hasEventOccurred( RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst )
				{
						// A processed SingleShot event never fires again; other events fire on
						// each check while hasAnimFinished holds.
						if ( objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot )
						{
								return false;
						}
						if ( roomObjInst.hasAnimFinished )
						{
								objEventInst.EventProcessed = true;
								return true;
						}
						return false;
				}
				
		}
}
