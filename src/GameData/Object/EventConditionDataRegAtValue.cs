/*
 * Reports the event when one of the object's data registers equals a target value, with the usual
 * single-shot suppression.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
		public class EventConditionDataRegAtValue : IEventCondition 
		{
				public bool hasEventOccurred( RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst )
				{
						if ( objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot )
						{
								return false;
						}
						int index = objEventInst.ObjEventDef.Data1Int;
						// Data1Int is one-based, so Data1Int 2 with Data2Int 5 fires when Data[1]
						// equals exactly 5.
						index--;
						int value = objEventInst.ObjEventDef.Data2Int;
						
						if ( roomObjInst.ObjectInst.Data[ index ] == value )
						{
								objEventInst.EventProcessed = true;
								return true;
						}
						return false;
				}

		}
}
