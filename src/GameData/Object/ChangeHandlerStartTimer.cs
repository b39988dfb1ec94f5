/*
 * Restarts one room-object timer: its elapsed value is set from Value2Float, then it is marked
 * running.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
		public class ChangeHandlerStartTimer : IChangeHandler 
		{
				public void handleChange( RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst )
				{
						int index = objChangeInst.ObjChangeDef.Value1Int;
						// The index is one-based, so Value1Int 3 writes slot 2; an out-of-range
						// value changes nothing.
						index -= 1;
						float val = objChangeInst.ObjChangeDef.Value2Float;
						if ( index > -1 && index < RoomObjectInstance.kTimerMaxSize )
						{
								roomObjInst.TimerElapsed[ index ] = val;
								roomObjInst.TimerRunning[ index ] = true;
						}
				}
				
				public ChangeHandlerStartTimer()
				{
				}
		}
}
