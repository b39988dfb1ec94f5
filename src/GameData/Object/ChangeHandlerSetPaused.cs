/*
 * Sets the global pause flag from the change's first integer value: zero unpauses, and any other
 * value, such as 1 or -1, pauses.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerSetPaused : IChangeHandler
	{
		public void handleChange(RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
		{
			int val = objChangeInst.ObjChangeDef.Value1Int;
			GameState.getInstance().Paused = (val == 0) ? false : true;
		}
	}
}
