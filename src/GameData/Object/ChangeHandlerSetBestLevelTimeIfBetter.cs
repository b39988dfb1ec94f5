using System;
using System.Collections.Generic;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerSetBestLevelTimeIfBetter : IChangeHandler
	{
	   public void handleChange( RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst )
	   {
			// we want to use room object instance globals to identify level numbers/indices within the game data context
			
			int levelIndex = 0;
			// A numeric Value1String is the level index itself. Anything else is looked up as a
			// room object name.
			if( !int.TryParse( objChangeInst.ObjChangeDef.Value1String, out levelIndex ) )
			{
				//assume we just have a room object name
				levelIndex = -1;
			}
			
			if( -1 == levelIndex )
			{
				List<RoomObjectInstance> roomLevelTimer;
				// Only the first matching instance is used, and its Data[9] holds the level index.
				// No match leaves -1, so nothing is recorded.
				roomLevelTimer = RoomManager.getInstance().getRoomObjectInstanceByNameHash( objChangeInst.ObjChangeDef.Value1StringHash );
				// if the room object instance is not null and it doesnt have a count of 0
				if( null != roomLevelTimer && roomLevelTimer.Count > 0 )
				{
					//this is a available set of room object instances that we can get the game data hash
					levelIndex = (int)roomLevelTimer[0].ObjectInst.Data[9];
				}
			} 

			// All negative indices are skipped, including a parsed value such as "-5".
			if( -1 < levelIndex )
			{
				float bestTime = GameState.getInstance().getBestLevelTime( levelIndex );
				// The comparison is strict, so an equal time neither updates the best nor sets the
				// flag.
				float levelTime = GameState.getInstance().LevelTime;
				
				// if the levels time is better than the best time, set it.
				if( levelTime < bestTime )
				{
					// set the level best time
					GameState.getInstance().setBestLevelTime( levelIndex, levelTime );
					// set the flag is best
					GameState.getInstance().setIsBestLevelTime( levelIndex, 1 );
				}
			}
		}
	}
}
