/*
 * Handles an object change by stopping all looping sounds through the shared SoundManager; neither
 * argument is used.
 */
using System;
using PSSRockBoshers.GameData.Room;
using PSSRockBoshers.GameData.Sound;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerStopAllLoopingSounds : IChangeHandler
	{
		public void handleChange(RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
		{
			SoundManager.getInstance().stopAllLoopingSounds();
		}
	}
}
