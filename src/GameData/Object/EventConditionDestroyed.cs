/*
 * Reports the event once the room object is flagged destroyed, and sets EventProcessed so that
 * SingleShot events are not reported again.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object 
{
		public class EventConditionDestroyed : IEventCondition 
		{
				public bool hasEventOccurred( RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst )
				{
						if ( objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot )
						{
								return false;
						}
						if ( roomObjInst.isDestroyed )
						{
								objEventInst.EventProcessed = true;
								return true;
						}
						return false;
				}
				
		}
}
