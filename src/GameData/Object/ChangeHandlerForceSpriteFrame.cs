/*
 * Handles an object change by forcing the sprite of the object's current state to one frame,
 * numbered by the change definition's Value1Int.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerForceSpriteFrame : IChangeHandler
	{
		public void handleChange(RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
		{
			int frameNum = objChangeInst.ObjChangeDef.Value1Int;

			roomObjInst.ObjectInst.CurrentStateInst.SpriteDefInst.forceFrame( frameNum );
		}
	}
}
