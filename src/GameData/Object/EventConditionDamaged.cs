/*
 * Reports the event when the object is damaged by a source in the event's OnDamageFrom mask.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object 
{
		public class EventConditionDamaged : IEventCondition 
		{
				public bool hasEventOccurred( RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst )
				{
						if ( objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot )
						{
								return false;
						}
						// DamageFrom 4 against mask 6 shares bit 4, so the event fires; against
						// mask 3 it does not.
						if ( roomObjInst.isDamaged && ( 0 != ( roomObjInst.DamageFrom & objEventInst.ObjEventDef.OnDamageFrom ) ) )
						{
								objEventInst.EventProcessed = true;
								return true;
						}
						return false;
				}
				
		}
}
