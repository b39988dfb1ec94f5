/*
 * Sets GameState's GameComplete flag from the change's first integer, treating zero as false and
 * any other value, negatives included, as true.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerSetGameComplete : IChangeHandler
	{
	   public void handleChange( RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst )
	   {
	   		// set the game complete flag
			int flag = objChangeInst.ObjChangeDef.Value1Int;
			GameState.getInstance().GameComplete = ( 0 == flag ? false : true );
		}
	}
}
