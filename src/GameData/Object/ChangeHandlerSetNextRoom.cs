/*
 * Stores the change's first string value in the global game state as the next room; the triggering
 * object is not used.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerSetNextRoom : IChangeHandler
	{
		public void handleChange(RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
		{
			GameState.getInstance().setNextRoom(objChangeInst.ObjChangeDef.Value1String);
		}
	}
}
