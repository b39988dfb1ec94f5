/*
 * Reports the event when the room object is flagged as created, and records the firing in
 * EventProcessed.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object 
{
		public class EventConditionCreated : IEventCondition 
		{
				public bool hasEventOccurred( RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst )
				{
						// SingleShot events that have already fired are skipped.
						if ( objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot )
						{
								return false;
						}
						if ( roomObjInst.isCreated )
						{
								objEventInst.EventProcessed = true;
								return true;
						}
						return false;
				}
				
		}
}
