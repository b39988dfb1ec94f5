using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public interface IEventCondition
	{
		/*
		 * Called to determine if the event has occurred.
		 */
		bool hasEventOccurred(RoomObjectInstance roomObjInst, ObjectEventInstance objEventInst);
	}
}
