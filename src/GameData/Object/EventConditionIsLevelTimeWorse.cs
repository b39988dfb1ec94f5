using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionIsLevelTimeWorse : IEventCondition
	{
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			// This is to avoid getting confused with "singleshot"s. Once this event
			// has fired, don't refire it.

			if( !objEventInst.EventProcessed ||
				false == objEventInst.ObjEventDef.SingleShot )
			{
				int levelID = 0;
				bool validID = Int32.TryParse( objEventInst.ObjEventDef.Data1String, out levelID );

				if( false == validID )
				{
					levelID = -1;
				}

				if( -1 == levelID )
				{
					System.Collections.Generic.List<RoomObjectInstance> roomObjInsts = RoomManager.getInstance().getRoomObjectInstanceByNameHash( objEventInst.ObjEventDef.Data1StringHash );

					if( null != roomObjInsts &&
						roomObjInsts.Count > 0 )
					{
						levelID = (int)roomObjInsts[ 0 ].ObjectInst.Data[ 9 ];
					}
				}

				if( -1 < levelID )
				{
					// We have valid data, and the event has not fired yet. Check the condition.
					float bestTime = GameState.getInstance().getBestLevelTime( levelID );
					float time = GameState.getInstance().LevelTime;

					if( time >= bestTime )
					{
						// We have done worse
						objEventInst.EventProcessed = true;

						return true;
					}
				}
			}

			return false;
		}
	}
}
