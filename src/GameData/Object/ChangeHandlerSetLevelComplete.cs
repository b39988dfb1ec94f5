/*
 * Sets GameState's LevelComplete flag from the change's first integer value, mapping zero to false
 * and every nonzero value to true.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerSetLevelComplete : IChangeHandler
	{
	   public void handleChange( RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst )
	   {
			// set the level complete flag
			int flag = objChangeInst.ObjChangeDef.Value1Int;
			GameState.getInstance().LevelComplete = ( 0 == flag ? false : true );
		}
	}
}
