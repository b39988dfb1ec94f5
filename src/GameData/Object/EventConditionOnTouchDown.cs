using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class EventConditionOnTouchDown : IEventCondition
	{
		public bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst)
		{
			// This is to avoid getting confused with "singleshot"s. Once this event
			// has fired, don't refire it.

			if( !objEventInst.EventProcessed ||
				false == objEventInst.ObjEventDef.SingleShot )
			{
				// The box is offset by the instance position. For example, Y 50 plus getCollY 8
				// tests from 58.
				int objX = roomObjInst.X + roomObjInst.ObjectInst.CurrentStateInst.getCollX();
				int objY = roomObjInst.Y + roomObjInst.ObjectInst.CurrentStateInst.getCollY();
				int objW = roomObjInst.ObjectInst.CurrentStateInst.getCollW();
				int objH = roomObjInst.ObjectInst.CurrentStateInst.getCollH();

				// This tests a press inside the box through isTouchPressed, where the selected
				// condition uses isTouchReleased.
				if( true == GameState.getInstance().isTouchPressed( objX, objY, objW, objH ) )
				{
					// The object has been touched

					objEventInst.EventProcessed = true;

					return true;
				}
			}

			return false;
		}
	}
}
