/*
 * Pauses one room-object timer by clearing its running flag; the elapsed value is kept, so a
 * resume continues from it.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
		public class ChangeHandlerStopTimer : IChangeHandler 
		{
				public void handleChange( RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst )
				{
						int index = objChangeInst.ObjChangeDef.Value1Int;
						// One-based, so Value1Int 1 stops slot 0.
						index -= 1;
						if ( index > -1 && index < RoomObjectInstance.kTimerMaxSize )
						{
								roomObjInst.TimerRunning[ index ] = false;
						}
				}
				
				public ChangeHandlerStopTimer()
				{
				}
		}
}
