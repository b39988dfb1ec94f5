using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionNavigateLeft : IEventCondition
	{
		/// <summary>
		/// Fires when Left is set and Right, Up and Down are clear. Other bits, such as magnets or
		/// brakes, are ignored. The flags are ORed before the cast, giving the same mask as the
		/// Down test.
		/// </summary>
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			// This is to avoid getting confused with "singleshot"s. Once this event
			// has fired, don't refire it.

			if( !objEventInst.EventProcessed ||
				false == objEventInst.ObjEventDef.SingleShot )
			{
				// Check for navigate keys (ignore magnets && brakes)
				if( (int)GameState.EInputFlags.eInputFlagLeft == (GameState.getInstance().InputPressed & (int)GameState.EInputFlags.eInputFlagLeft) &&
					0 == (GameState.getInstance().InputPressed & ((int)(GameState.EInputFlags.eInputFlagRight|GameState.EInputFlags.eInputFlagUp|GameState.EInputFlags.eInputFlagDown))) )
				{
					// Left only (without magnets/brakes)

					objEventInst.EventProcessed = true;

					return true;
				}
			}

			return false;
		}
	}
}
