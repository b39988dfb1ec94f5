/*
 * Clears the game state's record of previous rooms whenever this object change fires, ignoring
 * both arguments.
 */
using System;
using Sce.PlayStation.Core;

namespace PSSRockBoshers.GameData.Object
{
    public class ChangeHandlerClearLastRooms : IChangeHandler
    {
        public void handleChange(Room.RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
        {
            GameState.getInstance().clearLastRooms();
        }
    }
}
