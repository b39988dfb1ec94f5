using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionNavigatePause : IEventCondition
	{
		/// <summary>
		/// Only the pause bit is tested, so this fires even with direction or other keys held. A
		/// single-shot fires only once.
		/// </summary>
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			// This is to avoid getting confused with "singleshot"s. Once this event
			// has fired, don't refire it.

			if( !objEventInst.EventProcessed ||
				false == objEventInst.ObjEventDef.SingleShot )
			{
				// Check for the pause key
				if( (int)GameState.EInputFlags.eInputFlagPause == (GameState.getInstance().InputPressed & (int)GameState.EInputFlags.eInputFlagPause) )
				{
					// Pause key

					objEventInst.EventProcessed = true;

					return true;
				}
			}

			return false;
		}
	}
}
