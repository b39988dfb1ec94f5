/*
 * Contract for applying one object change to a room object instance.
 */
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public interface IChangeHandler
	{
		void handleChange(RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst);
	}
}
