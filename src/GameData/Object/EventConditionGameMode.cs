/*
 * Fires when the global game mode equals the event's Data1Int, e.g. Data1Int 2 fires only in mode
 * 2; a single-shot event fires once, a repeating one on every matching check.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionGameMode : IEventCondition
	{
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			if(false == (objEventInst.EventProcessed && objEventInst.ObjEventDef.SingleShot))
			{
				int mode = objEventInst.ObjEventDef.Data1Int;
				if(mode == GameState.getInstance().GameMode)
				{
					objEventInst.EventProcessed = true;
					return true;
				}
			}
			return false;
		}
	}
}
