using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
		public class ChangeHandlerState : IChangeHandler 
		{
				public void handleChange( RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst )
				{
						// first we need to see if this instance's object is what should have this change applied
						// Two  cases we need to consider,
						//		if the object Name is specified, then we look up the objects by objectNameHash, and change their state
						//		if the object name is blank, then we just change our own object state
						int objectNameHash = objChangeInst.ObjChangeDef.ObjectNameHash;
						int value1StringHash = objChangeInst.ObjChangeDef.Value1StringHash;
						// CompareTo gives 0 only for an empty ObjectName. Any other name targets
						// every object in the current room whose name hash matches.
						if ( 0 != emptyString.CompareTo( objChangeInst.ObjChangeDef.ObjectName ) ) // not equal test
						{
								RoomInstance roomInst = RoomManager.getInstance().RoomInstance;
								roomInst.changeObjectsState( objectNameHash, value1StringHash );
								// Returning here means a named change never also alters this
								// instance's own state.
								return;
						}
						// else just set our own state and return
						roomObjInst.ObjectInst.changeState( value1StringHash, roomObjInst );
				}
				
				public ChangeHandlerState()
				{
				}
				
				private static string emptyString = "";
		}
}
