/*
 * Points the object's target at the first room object whose name hash matches the change's object
 * name, plus an optional random offset; with no match the target is left unchanged.
 */
using System;
using System.Collections.Generic;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerSetTarget : IChangeHandler
	{
		public void handleChange(RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
		{
			int targetObjNameHash = objChangeInst.ObjChangeDef.ObjectNameHash;
			List<RoomObjectInstance> foundObjList = RoomManager.getInstance().getRoomObjectInstanceByNameHash(targetObjNameHash);
			if(null != foundObjList && foundObjList.Count > 0)
			{
				RoomObjectInstance targetObj = foundObjList[0];
				
				int offsetX = objChangeInst.ObjChangeDef.Value1Int;
				// A positive spread s becomes -s + r % (2s+1); e.g. s = 3 gives -3 plus 0..6, that
				// is -3..3, for a non-negative random r. Zero or negative values are used as a
				// fixed offset.
				if(offsetX > 0)
					offsetX = -offsetX + (RandomNumber.GetRandomInt() % (offsetX*2+1));
				
				int offsetY = objChangeInst.ObjChangeDef.Value2Int;
				if(offsetY > 0)
					offsetY = -offsetY + (RandomNumber.GetRandomInt() % (offsetY*2+1));
				
				roomObjInst.TargetX = targetObj.X + offsetX;
				roomObjInst.TargetY = targetObj.Y + offsetY;
			}
		}
	}
}
