/*
 * Contract for update logic: init takes a room object, and handleUpdate takes it plus a deltaTime.
 */
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public interface IUpdateHandler
	{
		void init(RoomObjectInstance roomObjInst);
		void handleUpdate(RoomObjectInstance roomObjInst, float deltaTime);
	}
}
