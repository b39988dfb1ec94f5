/*
 * Sets the game state's quit flag through setQuitApp when this object change fires; nothing else
 * happens here.
 */
using System;
using Sce.PlayStation.Core;

namespace PSSRockBoshers.GameData.Object
{
    public class ChangeHandlerQuitApp : IChangeHandler
    {
        public void handleChange(Room.RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
        {
            GameState.getInstance().setQuitApp();
        }
    }
}
