/*
 * Sets GameState's GameOver flag from the change's first integer value: zero clears it and any
 * nonzero value sets it.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerSetGameOver : IChangeHandler
	{
	   public void handleChange( RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst )
	   {
			// set the game over flag
			int flag = objChangeInst.ObjChangeDef.Value1Int;
			GameState.getInstance().GameOver = ( 0 == flag ? false : true );
		}
	}
}
