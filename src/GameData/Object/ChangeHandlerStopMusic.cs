/*
 * Stops music through the global game state whenever the change runs; neither argument is read.
 */
using System;
using PSSRockBoshers.GameData.Room;

namespace PSSRockBoshers.GameData.Object
{
	public class ChangeHandlerStopMusic : IChangeHandler
	{
		public void handleChange(RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
		{
			GameState.getInstance().stopMusic();
		}
	}
}
