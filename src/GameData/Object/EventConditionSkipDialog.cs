using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionSkipDialog : IEventCondition
	{
		/// <summary>
		/// The skip key, or a touch released anywhere in the 0,0 to ScreenSizeW by ScreenSizeH
		/// area, fires this.
		/// </summary>
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			// This is to avoid getting confused with "singleshot"s. Once this event
			// has fired, don't refire it.

			if( !objEventInst.EventProcessed ||
				false == objEventInst.ObjEventDef.SingleShot )
			{
				// Check for skip key
				if( (int)GameState.EInputFlags.eInputFlagSkipDialog == (GameState.getInstance().InputPressed & (int)GameState.EInputFlags.eInputFlagSkipDialog) ||
					true == GameState.getInstance().isTouchReleased( 0, 0, Renderer.ScreenSizeW, Renderer.ScreenSizeH ) )
				{
					// Skip key pressed, or screen touched

					objEventInst.EventProcessed = true;

					return true;
				}
			}

			return false;
		}
	}
}
