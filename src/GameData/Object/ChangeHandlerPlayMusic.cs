/*
 * Starts music through the game state, passing the change definition's Value1String as the only
 * argument.
 */
using System;
using Sce.PlayStation.Core;

namespace PSSRockBoshers.GameData.Object
{
    public class ChangeHandlerPlayMusic : IChangeHandler
    {
        public void handleChange(Room.RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
        {
            GameState.getInstance().playMusic(objChangeInst.ObjChangeDef.Value1String);
        }
    }
}
