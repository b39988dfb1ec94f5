/*
 * Moves the triggering object; with Inc set the two integer values are added to X and Y as an
 * offset, otherwise they replace them.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerSetPosition : IChangeHandler
	{
		public void handleChange(RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
		{
			int newX = objChangeInst.ObjChangeDef.Value1Int;
			int newY = objChangeInst.ObjChangeDef.Value2Int;
			
			if(objChangeInst.ObjChangeDef.Inc)
			{
				roomObjInst.X += newX;
				roomObjInst.Y += newY;
			}
			else
			{
				roomObjInst.X = newX;
				roomObjInst.Y = newY;
			}
			
			// Re-adds the object to the current room's quad tree after its coordinates change.
			RoomManager.getInstance().RoomInstance.addToQuadTree(roomObjInst);
		}
	}
}
