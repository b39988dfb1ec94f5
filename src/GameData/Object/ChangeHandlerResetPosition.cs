/*
 * Sets restorePosition on the triggering room object instance, leaving the work to whatever code
 * reads that flag.
 */
using System;
using Sce.PlayStation.Core;

namespace PSSRockBoshers.GameData.Object
{
    public class ChangeHandlerResetPosition : IChangeHandler
    {
        public void handleChange(Room.RoomObjectInstance roomObjInst, ObjectChangeInstance objChangeInst)
        {
            roomObjInst.restorePosition = true;
        }
    }
}
