/*
 * Deletes the save file if it exists, then resets the game state in every case, so the reset also
 * runs when no save file was ever written.
 */
using System;
using System.IO;
using Sce.PlayStation.Core;

namespace PSSRockBoshers.GameData.Object
{
    public class ChangeHandlerDeleteSaveGame : IChangeHandler
    {
        public void handleChange(Room.RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
        {
            if (System.IO.File.Exists("/Documents/savegame.dat") == true)
            {
                System.IO.File.Delete("/Documents/savegame.dat");
            }
            GameState.getInstance().resetFromDeletedGameSave();
        }
    }
}
