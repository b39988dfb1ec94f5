/*
 * Passes the change definition's Value1String to the game state's pushNextRoom when this object
 * change fires.
 */
using System;
using Sce.PlayStation.Core;

namespace PSSRockBoshers.GameData.Object
{
    public class ChangeHandlerPushNextRoom : IChangeHandler
    {
        public void handleChange(Room.RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
        {
            GameState.getInstance().pushNextRoom(objChangeInst.ObjChangeDef.Value1String);
        }
    }
}
