using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	/// <summary>
	/// Sets the game mode from the definition's Value1Int.
	/// </summary>
	public class ChangeHandlerSetGameMode : IChangeHandler
	{
	   public void handleChange( RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst )
	   {
			// get the game mode to set and set it
			int flag = objChangeInst.ObjChangeDef.Value1Int;
			// The mode number is stored unchanged, with no range check here.
			GameState.getInstance().GameMode = flag;
		}
	}
}
