/*
 * Shows or hides from the change's first integer value (zero hides, anything else shows). A
 * non-empty object name sends its hash to the room's hideShowObjects; an empty name changes only
 * the triggering object's current state.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerSetVisible : IChangeHandler
	{
		private static string emptyString = "";
		public void handleChange(RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
		{
			int val = objChangeInst.ObjChangeDef.Value1Int;
			int nameHash = objChangeInst.ObjChangeDef.ObjectNameHash;
			if(0 != emptyString.CompareTo(objChangeInst.ObjChangeDef.ObjectName))
			{
				RoomManager.getInstance().RoomInstance.hideShowObjects(nameHash, (val == 0) ? false : true);
			}
			else
			{
				roomObjInst.ObjectInst.CurrentStateInst.Visible = (val == 0) ? false : true;
			}
		}
	}
}
