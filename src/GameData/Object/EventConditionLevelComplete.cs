using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionLevelComplete : IEventCondition
	{
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			// This is to avoid getting confused with "singleshot"s. Once this event
			// has fired, don't refire it.

			if( !objEventInst.EventProcessed ||
				false == objEventInst.ObjEventDef.SingleShot )
			{

				if( true == GameState.getInstance().LevelComplete )
				{
					// The level has been completed

					objEventInst.EventProcessed = true;

					return true;
				}
			}

			return false;
		}
	}
}
