using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionNavigateSelected : IEventCondition
	{
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			// This is to avoid getting confused with "singleshot"s. Once this event
			// has fired, don't refire it.

			if( !objEventInst.EventProcessed ||
				false == objEventInst.ObjEventDef.SingleShot )
			{
				// The object area
				int objX = roomObjInst.X + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
				// The collision box is offset by the instance position. For example, X 100 plus
				// getCollX 4 gives a box starting at 104.
				int objY = roomObjInst.Y + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
				int objW = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
				int objH = roomObjInst.ObjectInst.CurrentStateInst.getCollH();

				// Either the selection bit or a touch released inside the box fires this. With ||
				// the touch test is skipped when the bit is set.
				if( (int)GameState.EInputFlags.eInputFlagItemSelected == (GameState.getInstance().InputPressed & (int)GameState.EInputFlags.eInputFlagItemSelected) ||
					true == GameState.getInstance().isTouchReleased( objX, objY, objW, objH ) )
				{
					// Square or touch-released inside the object

					objEventInst.EventProcessed = true;

					return true;
				}
			}

			return false;
		}
	}
}
